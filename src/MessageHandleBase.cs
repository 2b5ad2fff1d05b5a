/// <summary>
/// Base class for the handlers; its HandleMessage does nothing unless a subclass overrides it.
/// </summary>
public class MessageHandleBase
{
    public MessageHandleBase()
    {

    }
    public virtual void HandleMessage(SocketIO.SocketIOEvent callback)
    {

    }


}
