/// <summary>
/// Contract for objects with a load and release lifecycle whose progress is exposed as an
/// EnumObjectState.
/// </summary>
public interface ILoad
{
    void Load();
    void Release();
    EnumObjectState State { get; }
}
