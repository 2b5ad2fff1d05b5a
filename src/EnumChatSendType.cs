/// <summary>
/// 聊天发送类型
/// </summary>
public enum EnumChatSendType
{
    DeadMessage = 1,
    Observers = 2,
    RoomGame = 3,
    /// <summary>
    /// Values jump from 3 to 6, so 4 and 5 name no send type.
    /// </summary>
    Werewolf = 6
}
