/// <summary>
/// 聊天频道
/// </summary>
public enum EnumChatChannel
{
    /// <summary>
    /// Values start at 1, so 0, the default, matches no channel.
    /// </summary>
    Identity = 1,
    Dead = 2,
    RoomGame = 3,
    Observer = 4
}
