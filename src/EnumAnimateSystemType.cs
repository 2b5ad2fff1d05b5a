/// <summary>
/// 动画类型
/// </summary>
public enum EnumAnimateSystemType
{
    /// <summary>
    /// Values are implicit: EnumAnimation is 0, the default, and EnumAnimator is 1.
    /// </summary>
    EnumAnimation,
    EnumAnimator,
}
