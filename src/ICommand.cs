/// <summary>
/// 执行一个命令
/// </summary>
public interface ICommand
{

    /// <summary>
    /// IAction extends this interface, so every action must also implement Execute.
    /// </summary>
    void Execute();

}
