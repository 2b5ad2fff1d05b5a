/// <summary>
/// 动画事件类型
/// </summary>
public enum EnumAnimateEventType
{
    /// <summary>
    /// 动作结束
    /// </summary>
    EnumAnimateEnd,
}
