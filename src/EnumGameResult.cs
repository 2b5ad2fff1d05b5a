/// <summary>
/// 游戏结算结果
/// </summary>
public enum EnumGameResult
{
    /// <summary>
    /// 失利
    /// </summary>
    Lose,
    /// <summary>
    /// 胜利
    /// </summary>
    Win
}
