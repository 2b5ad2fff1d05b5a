/*
 * Plain holders for friend chat: ChatMsgData is one message whose sender, recipient and text are
 * fixed at construction, with a settable Time. OldMsgData collects one conversation's messages in
 * the order Add is called, without sorting or de-duplication.
 */
using System.Collections.Generic;

/// <summary>
/// 好友聊天的一条消息
/// </summary>
public class ChatMsgData
{
    public ChatMsgData(int to, int from, string content)
    {
        To = to;
        From = from;
        Content = content;
    }

    public int To { get; private set; }
    public int From { get; private set; }
    public string Content { get; private set; }
    public int Time { get; set; }
}

/// <summary>
/// 与一位好友的聊天记录
/// </summary>
public class OldMsgData
{
    public OldMsgData()
    {
        ListData = new List<ChatMsgData>();
    }

    /// <summary>
    /// 对方的 ID
    /// </summary>
    public int ToUid { get; set; }

    public List<ChatMsgData> ListData { get; private set; }

    public void Add(ChatMsgData data)
    {
        ListData.Add(data);
    }
}
