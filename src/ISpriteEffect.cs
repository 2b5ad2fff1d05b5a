/// <summary>
/// An effect that attaches to and detaches from an IDynamicProperty owner and reports a float
/// Duration.
/// </summary>
public interface ISpriteEffect
{
    IDynamicProperty Owner { get; }
    void Attach(IDynamicProperty owner);
    void Detach();
    float Duration { get; }
}
