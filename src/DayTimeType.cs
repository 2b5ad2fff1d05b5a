/// <summary>
/// 当前游戏中所处时段
/// </summary>
public enum DayTimeType
{
    /// <summary>
    /// 清晨刚过
    /// </summary>
    Morning = 0,
    /// <summary>
    /// 下午
    /// </summary>
    Afternoon = 1,
    /// <summary>
    /// 夜晚
    /// </summary>
    Night = 2
}
