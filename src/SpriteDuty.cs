/// <summary>
/// Default IInteract for a sprite. GetValue returns null, and SetValue and Hello return false for
/// any input. The members are virtual so subtypes can answer.
/// </summary>
public class SpriteDuty:IInteract
{
    public BaseSprite Owner { get; set; }

    public virtual object GetValue(string Key)
    {
        return null;
    }

    public virtual bool SetValue(string Key, object Value)
    {
        return false;
    }

    public virtual bool Hello(string Command, object Content)
    {
        return false;
    }
}
