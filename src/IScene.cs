/// <summary>
/// A scene is an IUpdate that also exposes a read-only FileName string.
/// </summary>
public interface IScene : IUpdate
{
    string FileName { get; }
}
