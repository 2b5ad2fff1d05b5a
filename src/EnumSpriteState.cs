/// <summary>
/// 精灵状态
/// </summary>
public enum EnumSpriteState
{
    /// <summary>
    /// 闲置
    /// </summary>
    EnumIdle
}
