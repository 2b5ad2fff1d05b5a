/// <summary>
/// 房间操作类型
/// </summary>
public enum EnumRoomActionType
{
    /// <summary>
    /// Values run 1 to 15 with no gaps, so 0, the default, names no action.
    /// </summary>
    AddRoom = 1,
    Prepare = 2,
    RankMic = 3,
    DownMic = 4,
    KickPlayer = 5,
    ChangeOwner = 6,
    ChangeRoomInfo = 7,
    ChangeIndex = 8,
    SwitchObservers = 9,
    SwitchEnterGame = 10,
    RefreshAllData = 11,
    ViewInfo = 12,
    SendMsg = 13,
    AddFriend = 14,
    RoomState = 15
}
