/// <summary>
/// 聊天频道
/// </summary>
public enum EnumChatChannel
{
    /// <summary>
    /// 系统消息（ChatModule.SendMessageToRoom的type 0），也是默认值
    /// </summary>
    System = 0,
    /// <summary>
    /// 发言提示（SendMessageToRoom的type 1），与Identity同值
    /// </summary>
    Talk = 1,
    Identity = 1,
    Dead = 2,
    RoomGame = 3,
    Observer = 4
}
