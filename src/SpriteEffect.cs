/// <summary>
/// 精灵效果：每个effectType同时只保留一个；Duration小于等于0即过期
/// </summary>
public class SpriteEffect : ISpriteEffect
{
    public int effectType;

    public IDynamicProperty Owner { get; private set; }

    public float Duration { get; protected set; }

    public virtual void Attach(IDynamicProperty owner)
    {
        Owner = owner;
    }

    public virtual void Detach()
    {
        // Detach only clears Owner and leaves Duration as it is.
        Owner = null;
    }

    public virtual void OnUpdate(float ElapsedSeconds)
    {
        // Duration counts down by the elapsed time and can go below zero. For example, 1.0 after
        // two updates of 0.6 becomes about -0.2.
        Duration -= ElapsedSeconds;
    }
}
