/// <summary>
/// 可交互对象：按键读写值，并接收命令（责任链）
/// </summary>
public interface IInteract
{
    /// <summary>
    /// Keys are plain strings and values are untyped, so callers must cast what GetValue returns.
    /// </summary>
    object GetValue(string Key);
    bool SetValue(string Key, object Value);
    bool Hello(string Command, object Content);
}
