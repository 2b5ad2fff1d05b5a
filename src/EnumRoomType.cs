/// <summary>
/// 房间类型
/// </summary>
public enum EnumRoomType
{
    /// <summary>
    /// This is the only member, so its value 0 is also the default.
    /// </summary>
    GreenHands,
}
