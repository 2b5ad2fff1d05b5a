/// <summary>
/// An ordered collection of IAction nodes that can be started and stopped, edited by index, and
/// that raises events on completion and on update completion.
/// </summary>
public interface IProcess
{
    void Start();
    void Stop();
    void Add(IAction node);
    void Insert(IAction node, int index);
    bool Remove(IAction node);
    bool RemoveAt(int index);
    void Clear(bool sendMessage);
    IAction Peek();
    int Count();
    event ProcessCompletedHandler ProcessCompleted;
    event ProcessUpateCompletedHandler ProcessUpateComplete;
}
