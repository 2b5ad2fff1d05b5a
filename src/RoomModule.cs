/*
 * Keeps the client's view of game rooms: the room the player is in, the paged lobby list of rooms,
 * and the in-room speaking queue. It also builds the outgoing room requests. Server replies and
 * pushes arrive through CreateRoomBack, UpdateRoomData, UpdateRoomDataPush, UpdateRoomState and
 * UpdateRoomList. Each of these updates _currentRoomData or _mapRooms, copies the room ID and
 * players into GameModule through RefreshCurRoomData, and then raises a "room_data_refresh",
 * "room_talk_list" or "room_list" notification. The Send methods only assemble JSON for GameNet,
 * so their results come back through those handlers. RoomTalkListData tracks the speaking order
 * read from a sayList, and GameReward parses reward strings of the form "type,count|type,count".
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 选角功能
/// 房间选角，OK
/// 选房间类型，OK
/// 切换身份，OK
/// </summary>
public class RoomModule : BaseObject
{
    /// <summary>
    /// Page size of the lobby list. In UpdateRoomList, a page with at least PAGE_COUNT rooms is
    /// flagged as having a next page, and a shorter first page is filtered by room type.
    /// </summary>
    public const int PAGE_COUNT = 10;

    public RoomModule()
    {
        this.AutoRegisterToModuleManager = true;
    }

    protected override void OnLoad()
    {
        base.OnLoad();
    }

    protected override void OnRelease()
    {
        base.OnRelease();
    }

    //创建房间返回
    public void CreateRoomBack(JSONObject roomData)
    {
        // Captured before RefreshCurRoomData runs, because that call creates _currentRoomData and
        // a later check would always be false. As a result, PlayGame(null) runs only when the
        // player had no room before this reply.
        bool isCreate = GetCurrentRoomData == null;

        RefreshCurRoomData(roomData);

        var g = ModuleManager.Instance.GetModule<GameModule>();

        if (isCreate)
        {
            g.PlayGame(null);
        }
    }

    public void LeaveRoom()
    {
        // Only drops the local room reference. Ending the game and clearing chat are left to the
        // caller, as the KickPlayer branch of UpdateRoomDataPush does.
        _currentRoomData = null;
    }

    /// <summary>
    /// Creates the RoomData on first use and then overwrites its base info from data. On every call
    /// it pushes the room ID and player list into GameModule again, so any full refresh also
    /// reinitialises the battle data.
    /// </summary>
    private void RefreshCurRoomData(JSONObject data)
    {
        if (GetCurrentRoomData == null)
        {
            _currentRoomData = new RoomData();
        }

        GetCurrentRoomData.RefreshBaseInfo(data);

        var g = ModuleManager.Instance.GetModule<GameModule>();
        g.InitBattleData(GetCurrentRoomData.RoomID, GetCurrentRoomData.GetPlayers(), false);
        g.SetRoomID(GetCurrentRoomData.RoomID);
    }

    public void UpdateRoomTalk(JSONObject data)
    {
        // Needs a current room, because GetCurrentRoomData is used without a null check.
        GetCurrentRoomData.RefreshSayList(data);

        Singleton<MessageController>.Instance.SendNotification("room_talk_list", this);
    }

    public bool InRoomTalkList(int index)
    {
        // Returns true only when the current room, its SayData and its ListSay all exist and
        // ListSay contains index. A missing level at any point yields false.
        if (GetCurrentRoomData != null)
        {
            var sayData = GetCurrentRoomData.SayData;

            if (sayData != null && sayData.ListSay != null && sayData.ListSay.Contains(index))
            {
                return true;
            }
        }

        return false;
    }

    public bool IsRoomTalking(int index)
    {
        if (GetCurrentRoomData != null)
        {
            var sayData = GetCurrentRoomData.SayData;

            // Compares index with SayData.CurrentIndex, which becomes -1 after Clear or after an
            // empty sayList has been read.
            if (sayData != null && sayData.CurrentIndex == index)
            {
                return true;
            }
        }

        return false;
    }

    //更新房间数据
    public void UpdateRoomData(JSONObject json)
    {
        var action = Utilities.TryReadJsonInt("action", json);
        // The raw int is kept in action so that it can be passed on as the payload of the
        // "room_data_refresh" notification.
        EnumRoomActionType actionType = (EnumRoomActionType)action;

        if (actionType == EnumRoomActionType.AddRoom)
        {
            // The tip checks the room data held before this reply is applied, looking for the
            // player's role ID in the observer list.
            if (GetCurrentRoomData != null && GetCurrentRoomData.GetObserversForId(PlayerModule.Instance.Role.RoleID) != null)
            {
                UIPanelManager.Instance.OpenMessageTips("房间座位已满，进入到旁观列表", 5f);
            }
        }

        bool result = json.HasField("roomData");
        JSONObject roomData = null;
        if (result)
        {
            roomData = json.GetField("roomData");
        }
        else
        {
            // A reply without "roomData" ends here, so nothing is refreshed or notified. Only the
            // AddRoom tip above can have run.
            return;
        }


        //判断返回的是什么类型
        switch (actionType)
        {
            // An AddRoom reply refreshes nothing here; the AddRoom branch of UpdateRoomDataPush is
            // the one that calls CreateRoomBack.
            case EnumRoomActionType.AddRoom:
                break;
            case EnumRoomActionType.Prepare:
                // Prepare and ChangeOwner refresh only the seat indices through RefreshRoomIdx, so
                // GameModule is not reinitialised for these actions.
                GetCurrentRoomData.RefreshRoomIdx(roomData);

                Singleton<MessageController>.Instance.SendNotification("room_data_refresh", this, action);
                break;
            case EnumRoomActionType.ChangeOwner:
                GetCurrentRoomData.RefreshRoomIdx(roomData);

                Singleton<MessageController>.Instance.SendNotification("room_data_refresh", this, action);
                break;
            case EnumRoomActionType.RankMic:
            case EnumRoomActionType.KickPlayer:
            // RankMic, KickPlayer and every other action get a full refresh through
            // RefreshCurRoomData. ChangeRoomInfo also closes the room create UI before that
            // refresh.
            default:
                if (actionType == EnumRoomActionType.ChangeRoomInfo)
                {
                    UIManager.Instance.CloseMutexUI(EnumUIType.theRoomCreateUI);
                }
                RefreshCurRoomData(roomData);

                Singleton<MessageController>.Instance.SendNotification("room_data_refresh", this, action);
                break;
        }

        // roomData cannot be null here, because the method has already returned when the field is
        // missing. The talk list notification follows the room notification.
        if (roomData.HasField("sayList"))
        {
            Singleton<MessageController>.Instance.SendNotification("room_talk_list", this);
        }
    }

    public void UpdateRoomDataPush(JSONObject json)
    {
        var action = Utilities.TryReadJsonInt("action", json);
        EnumRoomActionType actionType = (EnumRoomActionType)action;

        // Unlike UpdateRoomData, a push without "roomData" is still handled: roomData stays null
        // and is passed into whichever branch runs.
        JSONObject roomData = null;
        bool result = json.HasField("roomData");
        if (result)
        {
            roomData = json.GetField("roomData");
        }

        //判断返回的是什么类型
        switch (actionType)
        {
            case EnumRoomActionType.AddRoom:
                // Goes through CreateRoomBack, which starts the game only when the player had no
                // current room before this push.
                CreateRoomBack(roomData);
                Singleton<MessageController>.Instance.SendNotification("room_data_refresh", this, action);
                break;
            case EnumRoomActionType.Prepare:
                GetCurrentRoomData.RefreshRoomIdx(roomData);

                Singleton<MessageController>.Instance.SendNotification("room_data_refresh", this, action);
                break;
            case EnumRoomActionType.ChangeOwner:
                GetCurrentRoomData.RefreshRoomIdx(roomData);

                Singleton<MessageController>.Instance.SendNotification("room_data_refresh", this, action);
                break;
            case EnumRoomActionType.KickPlayer:
                // Ends the game, drops the room and clears chat, in that order. No
                // "room_data_refresh" is sent for this action, only the tip.
                GameModule g = ModuleManager.Instance.GetModule<GameModule>();
                g.LeaveGame();
                LeaveRoom();

                ChatModule c = ModuleManager.Instance.GetModule<ChatModule>();
                c.Clear();

                UIPanelManager.Instance.OpenMessageTips("您已经被请出了房间", 3f);

                break;
            default:
                if (actionType == EnumRoomActionType.ChangeRoomInfo)
                {
                    UIManager.Instance.CloseMutexUI(EnumUIType.theRoomCreateUI);
                }
                RefreshCurRoomData(roomData);

                Singleton<MessageController>.Instance.SendNotification("room_data_refresh", this, action);
                break;
        }

        // This null check is needed here because roomData can be null on the push path.
        if (roomData != null && roomData.HasField("sayList"))
        {
            Singleton<MessageController>.Instance.SendNotification("room_talk_list", this);
        }
    }

    //更新房间状态
    public void UpdateRoomState(EnumRoomStatus status, bool isClear = false)
    {
        // Nothing happens when there is no current room or the status is unchanged, so a repeated
        // status sends no notification. isClear empties the speaking data only on a real change.
        if (GetCurrentRoomData != null)
        {
            if (GetCurrentRoomData.Status != status)
            {
                GetCurrentRoomData.RefreshState(status);
                if (isClear)
                {
                    if(GetCurrentRoomData.SayData != null)
                        GetCurrentRoomData.SayData.Clear();
                }

                // The RoomState action code is the payload, so listeners of "room_data_refresh"
                // can tell state changes apart from room actions.
                Singleton<MessageController>.Instance.SendNotification("room_data_refresh", this, (int)EnumRoomActionType.RoomState);
            }
        }
    }

    //更新房间列表信息
    public void UpdateRoomList(JSONObject roomList, MatchGameType type)
    {
        // Pages are keyed 1, 2, 3 and so on, in the order they are received. For example, with two
        // pages stored, the new page gets index 3 and lastIndex is 2, the key of the previous
        // page.
        int lastIndex = MapRooms.Count;
        RoomListData roomListData = new RoomListData((MapRooms.Count + 1), type);

        //循环添加场景数据
        for (int i = 0; i < roomList.Count; i++)
        {
            RoomData data = new RoomData();
            data.RefreshBaseInfo(roomList[i]);

            // On the first page only, a short page (fewer than PAGE_COUNT rooms) drops rooms whose
            // RoomNum differs from the requested type, unless the type is All; full pages and
            // later pages keep every room.
            if (roomListData.Index == 1 && roomList.Count != PAGE_COUNT && data.RoomNum != roomListData.RoomType && roomListData.RoomType != MatchGameType.All)
            {
                continue;
            }

            roomListData.AddRoom(data);
        }

        // A non-empty page is stored and gets HasNextRoom only when it is full. An empty reply is
        // not stored: it clears HasNextRoom on the previous page and notifies with null.
        if (roomList.Count > 0)
        {
            if (roomList.Count >= PAGE_COUNT)
            {
                roomListData.HasNextRoom = true;
            }

            _mapRooms.Add(roomListData.Index, roomListData);
        }
        else
        {
            if (MapRooms.ContainsKey(lastIndex))
            {
                MapRooms[lastIndex].HasNextRoom = false;
            }

            roomListData = null;
        }

        Singleton<MessageController>.Instance.SendNotification("room_list", this, roomListData);
    }

    #region 客户端发送协议

    /// <summary>
    /// 发送创建房间
    /// </summary>
    /// <param name="roomName">房间名</param>
    /// <param name="roomPass">房间密码</param>
    /// <param name="roomNum">房间游戏类型</param>
    public void SendCreateRoomMessage(string roomName, string roomPass, string roomNum)
    {
        GameDebug.Log("发送创建房间 roomName = " + roomName + " roomNum = " + roomNum);

        JSONObject json = new JSONObject();
        json.AddField("roomName", roomName);
        // roomPass is left out when it is null or empty, so a room without a password sends no
        // such field. SendChangeRoomInfoMessage always sends it.
        if (!string.IsNullOrEmpty(roomPass))
        {
            json.AddField("roomPass", roomPass);
        }
        json.AddField("roomNum", roomNum);

        Singleton<GameNet>.Instance.Send(MessageID.CreateRoom, json);
    }

    /// <summary>
    /// 发送AddRoom
    /// </summary>
    /// <param name="roomID"></param>
    public void SendAddRoomMessage(int roomID, string password)
    {
        GameDebug.Log("发送AddRoom roomID = " + roomID);

        JSONObject json = new JSONObject();
        //action 1 加入房间 2 准备 3抢麦 4 下麦 5 踢人 6 换房主  7更改房间信息
        json.AddField("action", (int)EnumRoomActionType.AddRoom); //加入房间
        json.AddField("roomID", roomID);
        if (!string.IsNullOrEmpty(password))
        {
            json.AddField("roomPass", password);
        }
        // All in-room actions share MessageID.RoomAction and are told apart by the "action" field,
        // which UpdateRoomData and UpdateRoomDataPush switch on.
        Singleton<GameNet>.Instance.Send(MessageID.RoomAction, json);
    }

    /// <summary>
    /// 发送Prepare
    /// </summary>
    public void SendPrepareMessage()
    {
        JSONObject json = new JSONObject();
        json.AddField("action", (int)EnumRoomActionType.Prepare); //准备

        Singleton<GameNet>.Instance.Send(MessageID.RoomAction, json);
    }

    /// <summary>
    /// 发送RankMic
    /// </summary>
    public void SendRankMicMessage()
    {
        GameDebug.Log("发送RankMic");

        JSONObject json = new JSONObject();
        json.AddField("action", (int)EnumRoomActionType.RankMic); //抢麦

        Singleton<GameNet>.Instance.Send(MessageID.RoomAction, json);
    }

    /// <summary>
    /// 发送DownMic
    /// </summary>
    public void SendDownMicMessage()
    {
        GameDebug.Log("发送DownMic");

        JSONObject json = new JSONObject();
        json.AddField("action", (int)EnumRoomActionType.DownMic); //下麦

        Singleton<GameNet>.Instance.Send(MessageID.RoomAction, json);
    }

    /// <summary>
    /// 发送KickPlayer
    /// </summary>
    /// <param name="index">speaker index</param>
    public void SendKickPlayerMessage(int index)
    {
        GameDebug.Log("发送KickPlayer");

        JSONObject json = new JSONObject();
        json.AddField("action", (int)EnumRoomActionType.KickPlayer); //踢人
        json.AddField("index", index);

        Singleton<GameNet>.Instance.Send(MessageID.RoomAction, json);
    }

    /// <summary>
    /// 发送ChangeOwner
    /// </summary>
    /// <param name="index">speaker index</param>
    public void SendChangeOwnerMessage(int index)
    {
        GameDebug.Log("发送ChangeOwner");

        JSONObject json = new JSONObject();
        json.AddField("action", (int)EnumRoomActionType.ChangeOwner); //更换房主
        json.AddField("index", index);

        Singleton<GameNet>.Instance.Send(MessageID.RoomAction, json);
    }

    /// <summary>
    /// 发送ChangeIndex
    /// </summary>
    /// <param name="index">speaker index</param>
    public void SendChangeIndexMessage(int index)
    {
        GameDebug.Log("发送ChangeIndex");

        JSONObject json = new JSONObject();
        json.AddField("action", (int)EnumRoomActionType.ChangeIndex); //更换座号
        json.AddField("index", index);

        Singleton<GameNet>.Instance.Send(MessageID.RoomAction, json);
    }

    /// <summary>
    /// 发送ChangeRoomInfo
    /// </summary>
    /// <param name="roomName"></param>
    /// <param name="roomPass"></param>
    /// <param name="roomNum"></param>
    public void SendChangeRoomInfoMessage(string roomName, string roomPass, string roomNum)
    {
        GameDebug.Log("发送ChangeRoomInfo roomName = " + roomName + " roomNum = " + roomNum);

        JSONObject json = new JSONObject();
        json.AddField("action", (int)EnumRoomActionType.ChangeRoomInfo); //更改房间信息
        json.AddField("roomName", roomName);
        // Added even when empty, unlike in SendCreateRoomMessage.
        json.AddField("roomPass", roomPass);
        json.AddField("roomNum", roomNum);

        Singleton<GameNet>.Instance.Send(MessageID.RoomAction, json);
    }

    /// <summary>
    /// 切换身份：房间成员切换为房间旁观
    /// </summary>
    public void SendSwitchObserver()
    {
        JSONObject json = new JSONObject();
        json.AddField("action", (int)EnumRoomActionType.SwitchObservers);
        Singleton<GameNet>.Instance.Send(MessageID.RoomAction, json);
    }

    /// <summary>
    /// 切换身份：房间旁观成员切换为房间成员
    /// </summary>
    public void SendSwitchGame()
    {
        JSONObject json = new JSONObject();
        json.AddField("action", (int)EnumRoomActionType.SwitchEnterGame);
        Singleton<GameNet>.Instance.Send(MessageID.RoomAction, json);
    }

    /// <summary>
    /// 发送RoomList
    /// </summary>
    public void SendRoomListMessage(MatchGameType type, int lastID, int special = -1)
    {
        // _timeSendList starts at DateTime.MinValue, so the first request always passes. A call
        // within the window is dropped with no notification, and the timestamp is updated only
        // when a request is actually sent.
        if ((System.DateTime.UtcNow - _timeSendList).TotalSeconds < 2)//两秒内间隔不允许发送房间列表
        {
            return;
        }

        _timeSendList = System.DateTime.UtcNow;
        GameDebug.Log("发送RoomList lastID = " + lastID);
        JSONObject json = new JSONObject();
        
        // A lastID below 1 asks for the first page: cached pages are cleared and no lastID is
        // sent. Otherwise the server is asked for rooms after lastID, and the new page is added to
        // the existing ones.
        if(lastID < 1)
        {
            ClearRoomList();
        }
        else
        {
            json.AddField("lastID", lastID);
        }

        // A positive special value also clears the cache, even when lastID was given, so the reply
        // becomes page 1 again.
        if (special > 0)
        {
            json.AddField("special", special);

            ClearRoomList();

        }
        // The All type sends no type field.
        if (type != MatchGameType.All)
        {
            json.AddField("type", (int)type);
        }

        Singleton<GameNet>.Instance.Send(MessageID.RoomList, json);
    }
    #endregion

    /// <summary>
    /// 随机进入房间
    /// </summary>
    /// <param name="count"></param>
    /// <returns></returns>
    public bool RandomAddRoom(int count)
    {
        // Picks a random page x and, in each page, a random slot b, then joins the room at (x, b)
        // if it has no password. A passworded pick retries with count - 1, so count caps the
        // number of tries. For example, with count 3 and two passworded picks in a row, the third
        // call gets count 1 and returns false. A true result means the join request was sent.
        bool add = false;
        if (count > 1)
        {
            // Unity's integer Random.Range excludes its upper bound, so x runs from 0 to
            // MapRooms.Count - 1.
            int x = Random.Range(0, this.MapRooms.Count);
            int a = 0;
            foreach (var roomList in this.MapRooms)
            {
                int y = 0;
                int b = Random.Range(0, roomList.Value.MapRooms.Count);
                foreach (var roomInfo in roomList.Value.MapRooms)
                {
                    if (x == a && y == b)
                    {
                        if (!roomInfo.Value.HasPassword)
                        {
                            SendAddRoomMessage(roomInfo.Value.RoomID, string.Empty);
                            add = true;
                        }
                        else
                        {
                            add = RandomAddRoom(count - 1);
                        }
                        break;
                    }
                    y++;
                }
                a++;
            }
        }
        return add;
    }

    /// <summary>
    /// 清除房间列表
    /// </summary>
    public void ClearRoomList()
    {
        _mapRooms.Clear();
    }

    //获取房间列表数据
    public RoomListData GetRoomDataList(int idx)
    {
        if (_mapRooms.ContainsKey(idx))
        {
            return _mapRooms[idx];
        }

        return null;
    }

    //获取某位置玩家数据
    public BattlePlayerData GetPlayerData(int roleId)
    {
        // Returns null when the player is not in a room.
        if (GetCurrentRoomData != null)
        {
            return GetCurrentRoomData.GetPlayerForRoleId(roleId);
        }
        return null;
    }

    //房间状态判断
    //检测自己是否房主或者一号位
    public bool RoomIsMine()
    {
        // True when the owner's RoleID or the first entry of Indexs equals the player's role ID.
        RoomData roomData = GetCurrentRoomData;
        int roleid = PlayerModule.Instance.Role.RoleID;
        if (roomData != null)
        {
            if (roomData.Owner != null && roomData.Owner.RoleID == roleid)
            {
                return true;
            }
            if (roomData.Indexs != null && roomData.Indexs[0] == roleid)
            {
                return true;
            }
        }
        return false;
    }
    //检测自己是否可以使用房间功能（非旁观）
    public bool CanUseRoom()
    {
        // Returns false only when the player is in a room and is listed as an observer. Not being
        // in any room counts as allowed.
        int roleid = PlayerModule.Instance.Role.RoleID;
        if (GetCurrentRoomData == null)
        {
            return true;
        }
        if (GetCurrentRoomData.GetObserversForId(roleid) == null)
        {
            return true;
        }

        return false;
    }

    public bool ShowUserRoomTips()
    {
        // Same result as CanUseRoom, but a false result also shows the observer tip.
        if (CanUseRoom())
        {
            return true;
        }

        UIPanelManager.Instance.OpenMessageTips("旁观身份不允许使用此功能", 3f);
        return false;
    }

    //获取当前房间数据
    public RoomData GetCurrentRoomData
    {
        get
        {
            return _currentRoomData;
        }
    }

    //获取所有房间列表
    public Dictionary<int, RoomListData> MapRooms
    {
        get
        {
            return _mapRooms;
        }
    }

    public static RoomModule Instance
    {
        get
        {
            // Looks the module up through ModuleManager on every access instead of caching it.
            return ModuleManager.Instance.GetModule<RoomModule>();
        }
    }

    /// <summary>
    /// 当前房间数据
    /// </summary>
    private RoomData _currentRoomData;

    /// <summary>
    /// 所有房间列表
    /// </summary>
    private Dictionary<int, RoomListData> _mapRooms = new Dictionary<int, RoomListData>();

    private RoomTalkListData _talkList;
    public int SpecialId = 0;
    private int lastID = 0;

    /// <summary>
    /// Starts at MinValue so that the two-second throttle never blocks the first room list request.
    /// </summary>
    private System.DateTime _timeSendList = System.DateTime.MinValue;
}

/// <summary>
/// 房间聊天一条数据
/// </summary>
public class RoomTalkData
{
    /// <summary>
    /// One entry of the speaking queue. RefreshPlayer sets Index to the 1-based position in ListSay
    /// and sets IsTalk for the current speaker.
    /// </summary>
    public RoomTalkData(int index, BattlePlayerData data, bool istalk)
    {
        Index = index;
        PlayerData = data;
        IsTalk = istalk;
    }

    /// <summary>
    /// 发言顺序索引
    /// </summary>
    public int Index;
    /// <summary>
    /// 玩家数据
    /// </summary>
    public BattlePlayerData PlayerData;

    /// <summary>
    /// 控制播放效果
    /// </summary>
    public bool IsTalk;
}

/// <summary>
/// 房间聊天数据
/// </summary>
public class RoomTalkListData : IReadJsonData
{
    public RoomTalkListData()
    {
    }

    public int CurrentIndex
    {
        get { return _currentIndex; }
    }

    public int MaxTime
    {
        get { return _maxTime; }
    }

    public System.DateTime StopTime
    {
        get { return _stopTime; }
    }

    public List<int> ListSay
    {
        get { return _listSay; }
    }

    public List<RoomTalkData> ListPlayers
    {
        get { return _listPlayers; }
    }

    /// <summary>
    /// Applies only the fields present, in the order maxTime, current, sayList. An empty sayList
    /// then resets current and maxTime to -1. For example, maxTime 30, current 2 and sayList [] end
    /// as -1 and -1.
    /// </summary>
    public void ReadData(JSONObject data)
    {
        int maxTime = -1;
        int current = -1;

        if (data.HasField("maxTime"))
        {
            data.GetField(ref maxTime, "maxTime");
            SetSayMaxTime(maxTime);
        }
        if (data.HasField("current"))
        {
            data.GetField(ref current, "current");
            SetSayCurId(current);
        }
        if (data.HasField("sayList"))
        {
           SetSayList(Utilities.TryReadJsonListInt("sayList", data));
        }
    }

    /// <summary>
    /// Rebuilds _listPlayers from ListSay in order, skipping indices that have no player. Positions
    /// stay i + 1, so a skip leaves a gap: for ListSay [3,5,7] with no player at 5, the entries get
    /// Index 1 and 3. A null ListSay keeps the old list.
    /// </summary>
    public void RefreshPlayer(RoomData data)
    {
        if (ListSay != null)
        {
            _listPlayers = new List<RoomTalkData>();
            for (int i = 0; i < ListSay.Count; i++)
            {
                int index = ListSay[i];
                BattlePlayerData player = data.GetPlayerForIndex(index);
                if (player != null)
                {
                    RoomTalkData talkData = new RoomTalkData((i + 1), player, index == CurrentIndex);
                    _listPlayers.Add(talkData);
                }
            }
        }


    }

    private void SetSayList(List<int> list)
    {
        if (list == null || list.Count == 0)
        {
            SetSayCurId(-1);
            SetSayMaxTime(-1);
        }

        this._listSay = list;
    }

    private void SetSayMaxTime(int maxTime)
    {
        this._maxTime = maxTime;
        // The stop time uses local time plus maxTime seconds, so a maxTime of -1 gives a time one
        // second in the past.
        this._stopTime = System.DateTime.Now.AddSeconds(this._maxTime);
    }

    private void SetSayCurId(int cur)
    {
        // The previous speaker goes into _listSayHistory only when its index is positive. Clear
        // never empties this history.
        if (CurrentIndex > 0)
        {
            this._listSayHistory.Add(CurrentIndex);
        }

        this._currentIndex = cur;
    }

    /// <summary>
    /// Empties the say list in place, clears the players and resets the current index to -1.
    /// MaxTime and StopTime keep their values.
    /// </summary>
    public void Clear()
    {
        if (_listSay != null)
        {
            _listSay.Clear();
        }

        _listPlayers.Clear();
        _currentIndex = -1;
    }
    private List<RoomTalkData> _listPlayers = new List<RoomTalkData>();

    private int _maxTime;


    private int _currentIndex;

    private System.DateTime _stopTime;

    private List<int> _listSay;

    private List<int> _listSayHistory = new List<int>();
}

public class GameReward
{
    public GameReward()
    {
    }

    /// <summary>
    /// 功能类型参考<see cref="EnumRewardType"/>
    /// </summary>
    public int Type { get; private set; }

    public int Count { get; private set; }

    public void SetRewardData(int type, int count)
    {
        this.Type = type;
        this.Count = count;
    }

    /// <summary>
    /// Splits on '|', dropping empty pieces, and keeps every piece that parses. For example,
    /// "1,100||3" gives one reward (1, 100) plus an error log for "3".
    /// </summary>
    public static List<GameReward> ConverRewards(string str)
    {
        List<GameReward> list = new List<GameReward>();

        string[] strs = str.Split(new char[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries);

        foreach (string item in strs)
        {
            GameReward reward = ConverReward(item);
            if (reward != null)
            {
                list.Add(reward);
            }
        }

        return list;
    }

    public static GameReward ConverReward(string str)
    {
        // A piece needs exactly two non-empty comma parts. int.Parse throws a FormatException on
        // non-numeric text, while any other number of parts logs an error and returns null.
        string[] strs = str.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);

        GameReward reward = null;
        if (strs.Length == 2)
        {
            int nType = int.Parse(strs[0]);
            int nCount = int.Parse(strs[1]);

            reward = new GameReward();
            reward.SetRewardData(nType, nCount);
        }
        else
        {
            GameDebug.LogError("RewardItem  Data  Error  " + str);
        }
        return reward;
    }
}
