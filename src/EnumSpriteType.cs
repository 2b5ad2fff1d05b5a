/// <summary>
/// 精灵(游戏对象)类型
/// </summary>
public enum EnumSpriteType
{
    /// <summary>
    /// 无
    /// </summary>
    None,
}
