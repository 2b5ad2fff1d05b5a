/*
 * An immutable chat message carrying name and text colours, built either directly or from a server
 * JSON message through ParseData. Parsing resolves the speaker's display name. A seat index is
 * looked up among the game module's players; otherwise the roleID is looked up among the current
 * room's observers. ToString renders the message as NGUI colour-tagged text.
 */
using UnityEngine;

/// <summary>
/// 房间/游戏内聊天的一条消息
/// 玩家消息 {msg, index}：index 为发言者座位号；旁观者没有座位，用 {msg, roleID}
/// </summary>
public class ChatData
{
    /// <summary>
    /// 玩家名字的颜色
    /// </summary>
    private static readonly Color NAME_COLOR = new Color(0.239215684f, 0.882352948f, 0.8980392f);

    public ChatData(int index, string name, string content, EnumChatChannel channel, Color nameColor, Color textColor)
    {
        Index = index;
        Name = name;
        Content = content;
        Channel = channel;
        NameColor = nameColor;
        TextColor = textColor;
    }

    /// <summary>
    /// Messages built without a seat get index 0.
    /// </summary>
    public ChatData(string name, string content, EnumChatChannel channel, Color nameColor, Color textColor)
        : this(0, name, content, channel, nameColor, textColor)
    {
    }

    public int Index { get; private set; }
    public string Name { get; private set; }
    public string Content { get; private set; }
    public EnumChatChannel Channel { get; private set; }
    public Color NameColor { get; private set; }
    public Color TextColor { get; private set; }

    /// <summary>
    /// 狼人频道的消息
    /// </summary>
    public static ChatData Parse(JSONObject json)
    {
        return ParseData(json, EnumChatChannel.Identity);
    }

    /// <summary>
    /// 指定频道的消息（死亡、房间、旁观）
    /// </summary>
    public static ChatData ParseData(JSONObject json, EnumChatChannel channel)
    {
        int index = Utilities.TryReadJsonInt("index", json);
        BattlePlayerData player = null;
        // An index of -1 marks a speaker without a seat; any other value is treated as a seat
        // number.
        if (index != -1)
        {
            player = ModuleManager.Instance.GetModule<GameModule>().GetPlayerDataByIndex(index);
        }
        else if (RoomModule.Instance.GetCurrentRoomData != null)
        {
            player = RoomModule.Instance.GetCurrentRoomData.GetObserversForId(Utilities.TryReadJsonInt("roleID", json));
        }
        // An unresolved speaker gets an empty name, but the message is still built.
        string name = player != null ? player.Name : string.Empty;
        return new ChatData(index, name, Utilities.TryReadJsonString("msg", json), channel, NAME_COLOR, Color.white);
    }

    /// <summary>
    /// NGUI 文字：[rrggbb]名字[-]:[rrggbb]内容[-]；没有内容时为空
    /// </summary>
    public override string ToString()
    {
        if (string.IsNullOrEmpty(Content))
        {
            return string.Empty;
        }
        // With the default colours, a message "Hi" from Name renders as
        // [3de1e5]Name[-]:[ffffff]Hi[-].
        return "[" + ToHex(NameColor) + "]" + Name + "[-]:[" + ToHex(TextColor) + "]" + Content + "[-]";
    }

    private static string ToHex(Color color)
    {
        return ToHex(color.r) + ToHex(color.g) + ToHex(color.b);
    }

    private static string ToHex(float value)
    {
        // Scales to 0 to 255, rounds to even on ties and prints two lowercase hex digits; for
        // example, 0.5 gives 127.5, which rounds to 128 and prints as "80".
        return ((int)System.Math.Round(value * 255)).ToString("x2");
    }
}
