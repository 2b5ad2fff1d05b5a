/// <summary>
/// 房间状态
/// </summary>
public enum EnumRoomStatus
{
    /// <summary>
    /// Waiting is 0 and so the default; Night (2) comes before Day (3).
    /// </summary>
    Waiting = 0,
    Ready = 1,
    Night = 2,
    Day = 3,
    End = 4
}
