using System;
using System.Collections.Generic;
using UnityEngine;
public class FriendModule : BaseObject
{
    public enum ActionId
    {
        None = 0,
        Additon = 1, // 添加好友
        Delete = 2, // 删除好友
        IdSearch = 3, // 按ID搜索
        FriendLists = 4, // 发送好友列表
        SendConent = 5, // 发送好友内容
        Agree = 6, // 同意添加
        Refuse = 7, // 不同意添加
        NameSearch = 8, // 按名字搜索
        MsgUnread = 9, // 消息未读
        RefreshStatus = 10, // 好友状态更新
    }

    private List<FriendData> _listInvite;
    private List<FriendData> _listAgree; // ** 好友邀请推送
    private Dictionary<int, FriendData> _mapDelete; // ** 好友删除推送
    private Dictionary<int, FriendData> _mapFriends; // 好友列表
    private List<int> _listRecentContacts = new List<int>(); // 最近聊天
    private List<FriendUnreadData> _listUnread;
    private Queue<ChatMsgData> _cacheChat; // 待确认的发送消息，按发送顺序
    private Dictionary<int, OldMsgData> _mapHistory;
    private int _friendNum;
    public FriendModule()
    {
        AutoRegisterToModuleManager = true;
    }
    public int CurrentChatRoleId { get; private set; }
    public int FriendNum { get { return _friendNum; } }

    protected override void OnLoad()
    {
        _listInvite = new List<FriendData>();
        _mapFriends = new Dictionary<int, FriendData>();
        _listAgree = new List<FriendData>();
        _mapDelete = new Dictionary<int, FriendData>();
        _listUnread = new List<FriendUnreadData>();
        _mapHistory = new Dictionary<int, OldMsgData>();
        _cacheChat = new Queue<ChatMsgData>();
        base.OnLoad();
    }

    #region 请求
    public static FriendModule Instance
    {
        get
        {
            return ModuleManager.Instance.GetModule<FriendModule>();
        }
    }

    /// <summary>
    /// 删除或者添加好友
    /// </summary>
    public void SendMsgADS(ActionId action, int targetId)
    {
        JSONObject json = new JSONObject();
        json.AddField("action", (int)action);
        json.AddField("target", targetId);

        if (action == ActionId.Delete) // 删除好友
        {
            AddUnrepetitionToMap(_mapDelete, GetFriend(targetId));
        }
        GameNet.Instance.Send(MessageID.Friend, json);
    }
    public void SendMsgFriendList(int target = -1)
    {
        JSONObject json = new JSONObject();
        json.AddField("action", (int)ActionId.FriendLists);
        if (target != -1)
        {
            json.AddField("target", target);
        }
        GameNet.Instance.Send(MessageID.Friend, json);
    }
    // 刷新状态
    public void SendMsgRefreshStatus()
    {
        JSONObject json = new JSONObject();
        json.AddField("action", (int)ActionId.RefreshStatus);
        GameNet.Instance.Send(MessageID.Friend, json);
    }
    public void RefreshFriendStatus(bool isForce = false)
    {
        if(_mapFriends==null || isForce)
        {
            SendMsgFriendList();
        }
        else
        {
            SendMsgRefreshStatus();
        }
    }
    /// <summary>
    /// 发送消息
    /// </summary>
    public void SendMsgContent(int targetId, string content)
    {
        JSONObject json = new JSONObject();
        json.AddField("action", (int)ActionId.SendConent);
        json.AddField("target", targetId);
        json.AddField("msg", content);
        GameNet.Instance.Send(MessageID.Friend, json);
        // ** 收发两边数据
        _cacheChat.Enqueue(new ChatMsgData(targetId, PlayerModule.Instance.Role.RoleID, content));
    }
    /// <summary>
    /// 同意或者拒绝添加好友
    /// </summary>
    public void SendMsgAgrOrRef(ActionId actId,int targetId, int id)
    {
        JSONObject json = new JSONObject();
        json.AddField("action", (int)actId);
        json.AddField("target", targetId);
        json.AddField("id", id);
        GameNet.Instance.Send(MessageID.Friend, json);
    }

    // 模糊查询
    public void SendMsgSearchName(string name)
    {
        JSONObject json = new JSONObject();
        json.AddField("action", (int)ActionId.NameSearch);
        json.AddField("q", name);
        GameNet.Instance.Send(MessageID.Friend, json);
    }
    // 未读消息列表
    public void SendMsgMsgList(int id)
    {
        JSONObject json = new JSONObject();
        json.AddField("action", (int)ActionId.MsgUnread);
        json.AddField("id", id);
        GameNet.Instance.Send(MessageID.Friend, json);
    }
    #endregion

    #region 本地数据

    private void AddFriend(FriendData data)
    {
        if (!_mapFriends.ContainsKey(data.RoleID))
        {
            _mapFriends.Add(data.RoleID, data);
        }
    }

    private void RemoveFriend(int id)
    {
        if (_mapFriends.ContainsKey(id))
        {
            _mapFriends.Remove(id);
        }
    }

    private void ClearFriend()
    {
        _mapFriends.Clear();
    }

    public Dictionary<int, FriendData> GetFriend()
    {
        return _mapFriends;
    }
    public FriendData GetFriend(int id)
    {
        if (_mapFriends.ContainsKey(id))
            return _mapFriends[id];
        else
            return null;
    }
    #endregion

    # region 接收数据

    public void ProcessMsgFriend(JSONObject data)
    {
        int action = Utilities.TryReadJsonInt("action", data);
        int onflag = 0;
        if (data.HasField("onf"))
        {
            data.GetField(ref onflag, "onf");
            Singleton<SettingManager>.Instance.AutoRefuseFriend = onflag == 1;
        }

        ActionId act = (ActionId)action;
        switch (act)
        {
            case ActionId.IdSearch:
            case ActionId.NameSearch:
                ProcessSearchResult(data);
                break;
            case ActionId.FriendLists:
                ProcessFriendList(data);
                break;
            case ActionId.Additon:
                UIPanelManager.Instance.OpenMessageTips("发送添加好友");
                break;
            case ActionId.Delete:
                ProcessMsgDelete(data);
                break;
            case ActionId.Agree:
                ProcessMsgAgree(data);
                ProcessRemoveUnread(data);
                Singleton<MessageController>.Instance.SendNotification("friend_unread", this);
                break;
            case ActionId.SendConent:
                ProcessMsgSendContent();
                break;
            case ActionId.MsgUnread:
                ProcessmsgMsgUnread(data);
                Singleton<MessageController>.Instance.SendNotification("friend_unread", this);
                break;
            case ActionId.Refuse:
                if (ProcessRemoveUnread(data) != null)
                {
                    Singleton<MessageController>.Instance.SendNotification("friend_lists", this);
                    Singleton<MessageController>.Instance.SendNotification("friend_unread", this);
                }
                break;
            case ActionId.RefreshStatus:
                ProcessStatus(data);
                break;
            default:
                break;
        }
    }
    // 刷朋友状态
    private void ProcessStatus(JSONObject json)
    {
        List<FriendStatusData> list = Utilities.TryReadJsonList<FriendStatusData>("firends", json);
        for (int i = 0; i < list.Count; i++)
        {
            FriendStatusData statusData = list[i];
            FriendData friendData = GetFriend(statusData.RoleId);
            if (friendData != null)
            {
                friendData.RefreshStatus(statusData.Status);
            }
        }
        Singleton<MessageController>.Instance.SendNotification("friend_status", this);
    }
    // 验证信息
    private FriendUnreadData ProcessRemoveUnread(JSONObject json)
    {
        int TargetId = Utilities.TryReadJsonInt("target", json);
        int msgId = Utilities.TryReadJsonInt("id", json);
        FriendUnreadData unreadData = GetUnread(TargetId, msgId);
        if (unreadData != null)
            _listUnread.Remove(unreadData);
        return unreadData;

    }
    // 同意消息推送 之后刷新列表
    private void ProcessMsgAgree(JSONObject json)
    {
        //  处理参数
        int targetId = Utilities.TryReadJsonInt("target", json);
        FriendUnreadData unRead = ProcessRemoveUnread(json);
        FriendData targetData = null;
        if (unRead != null)
        {
            targetData = unRead.Target;
        }
        else
        {
            if (_listAgree.Count > 0)
            {
                if (targetId == -1)
                {
                    targetData = _listAgree[0];
                }
                else
                {
                    targetData = _listAgree.Find(delegate  (FriendData item) {
                        return item.RoleID == targetId;
                    });
                }
                _listAgree.Remove(targetData);
            }
        }
        if (targetData != null)
        {
            AddFriend(targetData);
            Singleton<MessageController>.Instance.SendNotification("friend_lists", this);
            Singleton<MessageController>.Instance.SendNotification("friend_refresh", this, ActionId.Additon, targetData);
        }
        else
        {
            GameDebug.LogError("  Process  Agree  Error.  TargetId "+targetId);
        }
    
    }
    // 未读消息
    private void ProcessmsgMsgUnread(JSONObject json)
    {
        _listUnread.Clear();
        List<FriendUnreadData> list = Utilities.TryReadJsonList<FriendUnreadData>("msgs", json);
        foreach (FriendUnreadData data in list)
        {
            if (data.ActionId == ActionId.SendConent)
            {
                ChatMsgData msgData = new ChatMsgData(data.To, data.From, data.Content);
                msgData.Time = data.Time;
                AddHistory(msgData, true);
            }
            AddUnread(data);
        }
    }
    // 当前会话记录
    public void SetCurrentChatId(int id)
    {
        CurrentChatRoleId = id;
    }
    // 发送的消息
    private void ProcessMsgSendContent()
    {
        ChatMsgData chat = _cacheChat.Dequeue();
        AddHistory(chat, false);
        Singleton<MessageController>.Instance.SendNotification("friend_chat", this, chat);
    }
    // 好友删除成功
    private void ProcessMsgDelete(JSONObject data)
    {
        int TargetId = Utilities.TryReadJsonInt("target", data);
        if (_mapDelete.ContainsKey(TargetId))
        {
            FriendData targetData = _mapDelete[TargetId];
            RemoveFriend(targetData.RoleID);
            _mapDelete.Remove(TargetId);
            Singleton<MessageController>.Instance.SendNotification("friend_refresh", this, ActionId.Delete, targetData);
            Singleton<MessageController>.Instance.SendNotification("friend_lists", this);
        }
    }
    // 查询结果
    private void ProcessSearchResult(JSONObject data)
    {
        GameObject friendsearch = UIManager.Instance.GetUIObject(EnumUIType.theFriendSearchUI);
        if (friendsearch == null)
        {
            UIManager.Instance.OpenMutexUI(false, EnumUIType.theFriendSearchUI);
        }
        List<FriendData> list = Utilities.TryReadJsonList<FriendData>("firends", data);
        Singleton<MessageController>.Instance.SendNotification("friend_search", this, list);
    }
    private void ProcessFriendList(JSONObject data)
    {
        _mapFriends = new Dictionary<int, FriendData>();
        int friendNum = Utilities.TryReadJsonInt("firendNum", data);
        List<FriendData> list = Utilities.TryReadJsonList<FriendData>("firends", data);
        for(int i=0;i<list.Count;i++)
        {
            AddFriend(list[i]);
        }
        _friendNum = friendNum;
        
        Singleton<MessageController>.Instance.SendNotification("friend_lists", this, list);
    }

    #endregion

    #region 推送

    public void ProcessMsgFriendPush(JSONObject data)
    {
        int action = Utilities.TryReadJsonInt("action", data);
        int isUp = Utilities.TryReadJsonInt("isUp", data);
        int msgId = Utilities.TryReadJsonInt("id", data);
        ActionId act = (ActionId)action;
        switch (act)
        {
            case ActionId.Additon:
                FriendUnreadData unreadData = new FriendUnreadData();
                unreadData.ReadData(data);
                AddUnread(unreadData);
                UIPanelManager.Instance.OpenDoubleMessageBox(unreadData.Target.Name + "请求添加你为好友",
                   BtnConfire_MsgOK, BtnConfire_MsgCancel, unreadData);
                Singleton<MessageController>.Instance.SendNotification("friend_unread", this);
                break;
            case ActionId.Delete:
                FriendData delete = new FriendData(data);
                RemoveFriend(delete.RoleID);
                Singleton<MessageController>.Instance.SendNotification("friend_refresh", this, ActionId.Delete, delete);
                Singleton<MessageController>.Instance.SendNotification("friend_lists", this);
                break;
            case ActionId.Agree:
                FriendData agree = new FriendData(data);
                AddFriend(agree);
                Singleton<MessageController>.Instance.SendNotification("friend_refresh", this, ActionId.Additon, agree);
                Singleton<MessageController>.Instance.SendNotification("friend_unread", this);
                break;
            case ActionId.Refuse:
                
                break;
            case ActionId.SendConent: //添加会话记录
                int fromId = Utilities.TryReadJsonInt("from",data);
                string content = Utilities.TryReadJsonString("msg", data);
                ChatMsgData chatMsgData = new ChatMsgData(PlayerModule.Instance.Role.RoleID,fromId,content);
                AddHistory(chatMsgData, true);
                FriendUnreadData chatMsg = new FriendUnreadData();
                chatMsg.From = fromId;
                chatMsg.ActionId = ActionId.SendConent;
                AddUnread(chatMsg);
                Singleton<MessageController>.Instance.SendNotification("friend_unread", this);
                Singleton<MessageController>.Instance.SendNotification("friend_chat", this, chatMsgData);
                break;
            default:
                break;
        }
    }
    #endregion

    #region 本地数据InviteData, select, index, BtnConfire_TaskCancel

    private void AddToInviteList(FriendData data)
    {
        for (int i = 0; i < _listInvite.Count; i++)
        {
            if (data.RoleID == _listInvite[i].RoleID)
            {
                return;
            }
        }
        if (GetFriend(data.RoleID) != null)
            return;
        _listInvite.Add(data);
    }

    private bool AddFriendsHasData()
    {
        return _listInvite.Count > 0;
    }

    protected void BtnConfire_MsgOK(ButtonScript obj, object args, object param1, object param2)
    {
        FriendUnreadData unreadData = (param1 as FriendUnreadData);
        SendMsgAgrOrRef(ActionId.Agree, unreadData.Target.RoleID,unreadData.Id);
        Singleton<MessageController>.Instance.SendNotification("friend_unread", this);
    }
    protected void BtnConfire_MsgCancel(ButtonScript obj, object args, object param1, object param2)
    {
        FriendUnreadData unreadData = (param1 as FriendUnreadData);
        SendMsgAgrOrRef(ActionId.Refuse, unreadData.Target.RoleID, unreadData.Id);
        RemoveUnread(unreadData.Id, ActionId.Additon);
        Singleton<MessageController>.Instance.SendNotification("friend_unread", this);
    }
    #endregion

    #region 会话记录

    private void AddHistory(ChatMsgData data, bool toIsMine)
    {
        OldMsgData oldData = null;
        int key = toIsMine ? data.From : data.To;
        if (_mapHistory.ContainsKey(key))
        {
            oldData = _mapHistory[key];
        }
        else
        {
            oldData = new OldMsgData();
            oldData.ToUid = key;
            _mapHistory.Add(key, oldData);
        }
        FriendData frienddata = GetFriend(key);
        oldData.Add(data);
        AddRecentContacts(key);
    }
    private void RemoveHistory()
    {

    }
    public OldMsgData GetHistory(int targetId)
    {
        if (_mapHistory.ContainsKey(targetId))
        {
            return _mapHistory[targetId];
        }
        return null;
    }

    public List<OldMsgData> GetAllHistory(bool isSort = true)
    {
        List<OldMsgData> list = new List<OldMsgData>();
        foreach (KeyValuePair<int, OldMsgData> pair in _mapHistory)
        {
            list.Add(pair.Value);
        }
        if(isSort)
        {
            list.Sort(ComparerMsgData);
        }
        return list;
    }
    private int ComparerMsgData(OldMsgData x, OldMsgData y)
    {
        return x.ListData[0].Time.CompareTo(y.ListData[0].Time);
    }

    private void ClearHistory()
    {
        _mapHistory.Clear();
    }
    #endregion

    #region 未读消息
    public List<FriendUnreadData> GetUnread(int id, ActionId act)
    {
        if (act == ActionId.SendConent)
        {
            return _listUnread.FindAll(delegate(FriendUnreadData item)
            {
                return item.ActionId == act && item.From == id;
            });
        }
        else
        {
            return _listUnread.FindAll(delegate(FriendUnreadData item)
            {
                return item.ActionId == act;
            });
        }
       
    }
    public List<FriendUnreadData> GetUnread()
    {
        return _listUnread;
    }
    private void AddUnread(FriendUnreadData data)
    {
       _listUnread.Add(data);
    }

    public void RemoveUnread(int id,ActionId act)
    {
        List<FriendUnreadData> removeList = null;
        if (act == ActionId.SendConent)
        {
            removeList = _listUnread.FindAll(delegate(FriendUnreadData item)
            {
                return item.From == id &&item.ActionId == act; // 清空聊天未读消息不能用聊天ID
            });
        }
        else
        {
            removeList = _listUnread.FindAll(delegate(FriendUnreadData item)
            {
                return item.Id == id ;
            });
        }
        
        if (removeList != null && removeList.Count>0)
        {
            for (int i = 0; i < removeList.Count; i++)
            {
                _listUnread.Remove(removeList[i]);
            }
            Singleton<MessageController>.Instance.SendNotification("friend_unread", this);
        }
    }
    public FriendUnreadData GetUnReadData(int id, ActionId act)
    {
        return _listUnread.Find(delegate(FriendUnreadData item)
        {
            return item.From == id && item.ActionId == act;
        });
    }
    private FriendUnreadData GetUnread(int targetId,int id)
    {
        return _listUnread.Find(delegate(FriendUnreadData item)
        {
            return item.Id == id && item.Target.RoleID == targetId;
        });
    }
    private void ClearUnread()
    {
        _listUnread.Clear();
    }

    #endregion

   
    #region Other
    
    private void AddUnrepetitionToMap(Dictionary<int, FriendData> map, FriendData data)
    {
        if (data == null)
        {
            return;
        }
        if (!map.ContainsKey(data.RoleID))
        {
            map.Add(data.RoleID, data);
        }
    }
    private void AddRecentContacts(int roleId)
    {
        if(_listRecentContacts.Contains(roleId))
        {
            _listRecentContacts.Remove(roleId);
        }
        if(_listRecentContacts.Count>10)
        {
            _listRecentContacts.RemoveAt(0);
        }
        _listRecentContacts.Add(roleId);
    }
    public List<FriendData> GetRecentContacts()
    {
        List<FriendData> list = new List<FriendData>();
        foreach (int id in _listRecentContacts)
        {
            list.Add(Instance.GetFriend(id));
        }
        return list;
    }

    #endregion

    protected override void OnRelease()
    {
        base.OnRelease();
        _listInvite.Clear();
        _listAgree.Clear();
        _listRecentContacts.Clear();
        _listUnread.Clear();
        ClearFriend();
        ClearHistory();
    }
    public void InviteFriend(FriendData friend)
    {
        RoleInfo roleInfo = PlayerModule.Instance.Role;
        RoomData room = RoomModule.Instance.GetCurrentRoomData;
        string content = roleInfo.Name + "邀请你进入房间" + room.RoomID;
        if (room.HasPassword)
            content += ",密码: " + RoomModule.Instance.GetCurrentRoomData.RoomPass;
        Instance.SendMsgContent(friend.RoleID, content);
        UIPanelManager.Instance.OpenMessageTips("邀请已发送");
    }

    public void OpenChatUI(FriendData data)
    {
        UIManager.Instance.OpenMutexUI(false,true,EnumUIType.theFriendChatUI,data);
    }
}
public class ChatContentData
{
    public EnumChatDataType DataType { get; set; }
    public Vector2 Position { get; set; }
    public string Content { get; set; }
    public List<string> ContentList { get; set; }
}
public class FriendUnreadData : IReadJsonData
{
    public int To;
    public int From;
    public int Id;
    public int Time;
    public FriendModule.ActionId ActionId;
    public string Content;
    public FriendData Target;
    public void ReadData(JSONObject data)
    {
        ActionId = (FriendModule.ActionId)Utilities.TryReadJsonInt("action",data);
        Id = Utilities.TryReadJsonInt("id",data);
        To = Utilities.TryReadJsonInt("to",data);
        From = Utilities.TryReadJsonInt("from",data);
        Time = Utilities.TryReadJsonInt("time",data);
        switch(ActionId)
        {
            case FriendModule.ActionId.Additon:
                Target = new FriendData(data);
                break;
            case FriendModule.ActionId.SendConent:
                Content =Utilities.TryReadJsonString("msg",data);
                Target = FriendModule.Instance.GetFriend(From);
                break;
               
        }
    }
}
