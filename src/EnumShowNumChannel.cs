/// <summary>
/// 伤害值显示位置
/// </summary>
public enum EnumShowNumChannel
{
    /// <summary>
    /// 中间
    /// </summary>
    EnumMiddle = 0,
    /// <summary>
    /// 左边
    /// </summary>
    EnumLeft = 1,
    /// <summary>
    /// 右边
    /// </summary>
    EnumRight = 2,
}
