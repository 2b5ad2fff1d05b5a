/// <summary>
/// 好友状态
/// </summary>
public enum EnumFriendStatus
{
    /// <summary>
    /// OffLine is 0, so an unset status reads as offline.
    /// </summary>
    OffLine = 0,
    OnLine = 1,
    PlayGame = 2,
    InTheRoom = 3
}
