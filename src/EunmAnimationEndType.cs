/// <summary>
/// 动画播放结束类型
/// </summary>
public enum EunmAnimationEndType
{
    /// <summary>
    /// Values are implicit, 0 to 2, and EunmLoop, at 0, is the default.
    /// </summary>
    EunmLoop,
    EunmOnce,
    EunmClampForever,
}
