/// <summary>
/// Holds the event name strings used for socket connection lifecycle events and for game messages.
/// </summary>
public class SocketMessageNames
{
    public const string CONNECT = "connect";
    public const string DISCONNECT = "disconnect";
    public const string OPEN = "open";
    public const string CLOSE = "close";
    public const string ERROR = "error";
    public const string EVENT = "msg";
}
