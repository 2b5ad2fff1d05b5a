/// <summary>
/// 玩家状态
/// </summary>
public enum EnumPlayerStatus
{
    Live = 0,
    Dead = 1,
    Leave = 2,
    OffLine = 3,
    /// <summary>
    /// DeadLeave and DeadOffLine are values of their own, not Dead combined with Leave or OffLine.
    /// </summary>
    DeadLeave = 4,
    DeadOffLine = 5
}
