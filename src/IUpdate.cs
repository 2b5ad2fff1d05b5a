/// <summary>
/// Per-frame update contract with separate normal, fixed and late callbacks, each given elapsed
/// seconds, plus an EnumUpdateOrder.
/// </summary>
public interface IUpdate
{
    EnumUpdateOrder Order { get; }
    void OnUpdate(float ElapsedSeconds);
    void OnFixedUpdate(float ElapsedSeconds);
    void OnLateUpdate(float ElapsedSeconds);
}
