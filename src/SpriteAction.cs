/// <summary>
/// An Action tied to an owning sprite. The constructor sets WaitingToCompleted to true, and
/// ToWaitingShow starts false.
/// </summary>
public class SpriteAction : Action
{
    public SpriteAction()
    {
        WaitingToCompleted = true;
    }
    public BaseSprite Owner { get; set; }
    public bool ToWaitingShow = false;
}
