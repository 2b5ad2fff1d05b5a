/// <summary>
/// Base for per-sprite states. Load stores its parameter in strParameter for subclasses, and Enter,
/// Execute, Exit, Pause and Play are empty hooks that subclasses override.
/// </summary>
public class State
{
    protected string strParameter;

    public State()
    {

    }

    public virtual void Load(string parameter)
    {
        strParameter = parameter;
    }

    public virtual void Enter(BaseSprite sprite)
    {
        
    }

    public virtual void Execute(BaseSprite sprite, float ElapsedSeconds)
    {

    }

    public virtual void Exit(BaseSprite sprite)
    {

    }

    public virtual void Pause(BaseSprite sprite)
    {

    }

    public virtual void Play(BaseSprite sprite)
    {

    }
}
