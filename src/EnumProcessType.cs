/// <summary>
/// 夜晚进程  0:晚上，1：白票，2：白天
/// </summary>
public enum EnumProcessType
{
    /// <summary>
    /// night is 0, so an unset process reads as night.
    /// </summary>
    night = 0,
    cop = 1,
    day = 2
}
