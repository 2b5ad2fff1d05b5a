/// <summary>
/// 精灵消息类型
/// </summary>
public enum EnumSpriteNotifyType
{
    /// <summary>
    /// Values skip 3 and 5, so a cast of either number names no member.
    /// </summary>
    ActionComplate = 1,
    AnimationComplate = 2,
    ReleaseSprite = 4,
    MethodComplate = 6,
    AnimationChange = 7,
    Command = 8
}
