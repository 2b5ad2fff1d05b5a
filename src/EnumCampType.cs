/// <summary>
/// 游戏阵营类型
/// </summary>
public enum EnumCampType
{
    /// <summary>
    /// 平民（好人）
    /// </summary>
    Villager = 1,
    /// <summary>
    /// 狼人
    /// </summary>
    Werewolf = 2,
    /// <summary>
    /// 其他
    /// </summary>
    Other = 3
}
