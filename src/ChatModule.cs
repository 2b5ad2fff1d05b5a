/*
 * Keeps four bounded chat histories (dead, wolf, room, observer) and broadcasts each new entry
 * through MessageController under a per-channel key. Entries arrive either as JSON parsed by
 * ChatData or as ready ChatData objects. Each queue holds at most QUEUE_COUNT_MAX entries and
 * drops its oldest entry first. The queues exist only after OnLoad and are emptied on release.
 * Outgoing chat is not queued locally: the Send methods wrap the text with an action code in a
 * JSON object and hand it to GameNet.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ChatModule.cs
/// 聊天模块
/// </summary>
public class ChatModule : BaseObject {

    /// <summary>
    /// 每个消息队列缓存的消息总数
    /// </summary>
    public const int QUEUE_COUNT_MAX = 50;

    Queue<ChatData> deadQueue;  //死亡队列

    Queue<ChatData> wolfQueue;  //狼人队列

    Queue<ChatData> roomGameQueue; //房间消息队列

    Queue<ChatData> observerQueue; //旁观者队列

    public ChatModule() {
        AutoRegisterToModuleManager = true;
    }

    /// <summary>
    /// 发送一个系统消息到房间
    /// </summary>
    public static void SendMessageToRoom(int type, string content) {
        // Only the System and Talk type values are handled, and any other type is ignored. Both
        // post into the room queue under the same sender name and differ only in the second color
        // given to ChatData.
        if (EnumChatChannel.System == (EnumChatChannel)type) {
            ChatModule module = ModuleManager.Instance.GetModule<ChatModule>();
            module.EnRoomQueue(new ChatData("系统", content, EnumChatChannel.RoomGame, new Color(1f, 0.8862745f, 0.2509804f), new Color(1f, 0.8862745f, 0.2509804f)));
        } else if (EnumChatChannel.Talk == (EnumChatChannel)type) {
            ChatModule module = ModuleManager.Instance.GetModule<ChatModule>();
            module.EnRoomQueue(new ChatData("系统", content, EnumChatChannel.RoomGame, new Color(1f, 0.8862745f, 0.2509804f), new Color(1f, 0.3529412f, 0.09803922f)));
        }
    }

    /// <summary>
    /// The queues are created here, not in the constructor, so any Enqueue, Clear or GetDataList
    /// call before OnLoad throws NullReferenceException on a null queue.
    /// </summary>
    protected override void OnLoad() {
        deadQueue = new Queue<ChatData>();
        wolfQueue = new Queue<ChatData>();
        roomGameQueue = new Queue<ChatData>();
        observerQueue = new Queue<ChatData>();
        base.OnLoad();
    }

    /// <summary>
    /// 清除模块
    /// </summary>
    protected override void OnRelease() {
        Clear();
        base.OnRelease();
    }

    public void EnWolfQueue(JSONObject json) {
        // Wolf JSON goes through ChatData.Parse, while the other channels use ParseData with an
        // explicit channel.
        ChatData data = ChatData.Parse(json);
        // The cap is checked before enqueueing: at 50 entries the oldest is dropped, so the length
        // never exceeds QUEUE_COUNT_MAX. Every queue repeats this pattern.
        if (wolfQueue.Count >= QUEUE_COUNT_MAX) {
            wolfQueue.Dequeue();
        }
        wolfQueue.Enqueue(data);
        // Listeners receive this module and the single new entry; the full history is read through
        // GetDataList.
        Singleton<MessageController>.Instance.SendNotification("chat_game_wolf", this, data);
    }

    /// <summary>
    /// Same cap and notification as the JSON overload, for an already built ChatData.
    /// </summary>
    public void EnWolfQueue(ChatData data) {
        if (wolfQueue.Count >= QUEUE_COUNT_MAX) {
            wolfQueue.Dequeue();
        }
        wolfQueue.Enqueue(data);
        Singleton<MessageController>.Instance.SendNotification("chat_game_wolf", this, data);
    }

    public void EnDeadQueue(JSONObject json) {
        ChatData data = ChatData.ParseData(json, EnumChatChannel.Dead);
        if (deadQueue.Count >= QUEUE_COUNT_MAX) {
            deadQueue.Dequeue();
        }
        deadQueue.Enqueue(data);
        Singleton<MessageController>.Instance.SendNotification("chat_game_dead", this, data);
    }

    public void EnDeadQueue(ChatData data) {
        if (deadQueue.Count >= QUEUE_COUNT_MAX) {
            deadQueue.Dequeue();
        }
        deadQueue.Enqueue(data);
        Singleton<MessageController>.Instance.SendNotification("chat_game_dead", this, data);
    }
    public void EnRoomQueue(JSONObject json) {
        ChatData data = ChatData.ParseData(json, EnumChatChannel.RoomGame);
        if (roomGameQueue.Count >= QUEUE_COUNT_MAX) {
            roomGameQueue.Dequeue();
        }
        roomGameQueue.Enqueue(data);
        Singleton<MessageController>.Instance.SendNotification("chat_game_room", this, data);
    }

    public void EnRoomQueue(ChatData data) {
        if (roomGameQueue.Count >= QUEUE_COUNT_MAX) {
            roomGameQueue.Dequeue();
        }
        roomGameQueue.Enqueue(data);
        Singleton<MessageController>.Instance.SendNotification("chat_game_room", this, data);
    }

    public void EnObserverQueue(JSONObject json) {
        ChatData data = ChatData.ParseData(json, EnumChatChannel.Observer);
        if (observerQueue.Count >= QUEUE_COUNT_MAX) {
            observerQueue.Dequeue();
        }
        observerQueue.Enqueue(data);
        Singleton<MessageController>.Instance.SendNotification("chat_game_observer", this, data);
    }
    public void EnObserverQueue(ChatData data) {
        if (observerQueue.Count >= QUEUE_COUNT_MAX) {
            observerQueue.Dequeue();
        }
        observerQueue.Enqueue(data);
        Singleton<MessageController>.Instance.SendNotification("chat_game_observer", this, data);
    }

    public void Clear() {
        deadQueue.Clear();
        wolfQueue.Clear();
        roomGameQueue.Clear();
        observerQueue.Clear();
    }

    public ChatData[] GetDataList(EnumChatChannel ch) {
        // The wolf queue is read under the Identity channel. Channels without a queue, such as
        // System or Talk, return null rather than an empty array. Each result is a copy that later
        // enqueues do not change.
        if (ch == EnumChatChannel.Identity) {
            return wolfQueue.ToArray();
        }else if (ch == EnumChatChannel.Dead) {
            return deadQueue.ToArray();
        } else if (ch == EnumChatChannel.RoomGame) {
            return roomGameQueue.ToArray();
        } else if(ch == EnumChatChannel.Observer){
            return observerQueue.ToArray();
        }
        return null;
    }

    /// <summary>
    /// 在房间聊天发消息
    /// </summary>
    public void SendRoomChatMessage(EnumChatSendType sendType, string msg) {
        GameModule module = ModuleManager.Instance.GetModule<GameModule>();
        JSONObject json = new JSONObject();
        json.AddField("action", (int)sendType);
        json.AddField("msg", msg);
        Singleton<GameNet>.Instance.Send(MessageID.RoomChatMessage, json, true);
    }

    /// <summary>
    /// 玩家在游戏中自由发言时候转换消息数据
    /// </summary>
    /// <param name="msg"></param>
    public void SendGameChatMessage(string msg) {
        GameModule module = ModuleManager.Instance.GetModule<GameModule>();
        JSONObject json = new JSONObject();
        // Daytime and night speech reuse the day-time and night action messages with fixed action
        // codes instead of the room chat message id.
        json.AddField("action", (int)DayTimeAction.DAYTIME_TYPE_11);
        json.AddField("msg", msg);
        Singleton<GameNet>.Instance.Send(MessageID.GameDayTimeAction, json, true);
    }


    /// <summary>
    /// 玩家在夜晚发言时候转换消息数据
    /// </summary>
    public void SendNightChatMessage(string msg) {
        GameModule module = ModuleManager.Instance.GetModule<GameModule>();
        JSONObject json = new JSONObject();
        json.AddField("action", (int)NightAction.NIGHT_TYPE_6);
        json.AddField("msg", msg);
        Singleton<GameNet>.Instance.Send(MessageID.GameNightAction, json, true);
    }
}
