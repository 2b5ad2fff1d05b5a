/*
 * Row in the player's friend list that shows either a friend or an unread system record such as a
 * friend request. A friend row offers chat, and invite when the player is in a room and the friend
 * is online. A record row offers agree and refuse, which reply using the record kept in
 * _dataUnread. A new marker flags friends with unread chat content.
 */
using UnityEngine;

public class FriendMyItem : FriendGridItemInfo
{
    public UILabel LabTipContent;

    public UISprite SprIsNew;

    public UIButton BtnChat;
    public UIButton BtnInvite;

    public UIButton BtnAgree;
    public UIButton BtnRefuse;

    public GameObject ObjOnLine;
    public GameObject ObjOffLine;
    public GameObject ObjFriend;
    public GameObject ObjSysTips;
    /// <summary>
    /// Record shown when this row displays a request; agree and refuse read its Target and Id.
    /// </summary>
    FriendUnreadData _dataUnread;

    protected override void RegistEvent()
    {
        base.RegistEvent();
        UIExtraManager.SetButtonEventHandler(BtnChat.gameObject, EnumButtonEvent.OnClick, BtnCha_Click, null, null);
        UIExtraManager.SetButtonEventHandler(BtnInvite.gameObject, EnumButtonEvent.OnClick, BtnInvite_Click, null, null);
        UIExtraManager.SetButtonEventHandler(BtnAgree.gameObject, EnumButtonEvent.OnClick, BtnAgree_Click, null, null);
        UIExtraManager.SetButtonEventHandler(BtnRefuse.gameObject, EnumButtonEvent.OnClick, BtnRefuse_Click, null, null);
    }

    /// <summary>
    /// Chat is offered only for plain friends and agree/refuse only for unread records.
    /// pendingAction takes the record's ActionId, or for a friend becomes SendConent when the
    /// module holds unread content for it.
    /// </summary>
    public override void SetItemCellData(object data, UnityEngine.Component manager)
    {
        FriendUnreadData dataUnread = data as FriendUnreadData;
        NGUITools.SetActive(BtnChat.gameObject, dataUnread == null);

        FriendModule.ActionId pendingAction = FriendModule.ActionId.None;

        NGUITools.SetActive(BtnAgree.gameObject, dataUnread != null);
        NGUITools.SetActive(BtnRefuse.gameObject, dataUnread != null);
        if (dataUnread != null)
        {
            base.SetItemCellData(dataUnread.Target, manager);
            if (dataUnread.ActionId == FriendModule.ActionId.Additon)
            {
                LabTipContent.text = dataUnread.Target.Name + "请求添加您为好友";
            }
            _dataUnread = dataUnread;

            pendingAction = dataUnread.ActionId;
        }
        else
        {
            base.SetItemCellData(data, manager);

            var friendData = data as FriendData;
            var contentUnread = FriendModule.Instance.GetUnread(friendData.RoleID, FriendModule.ActionId.SendConent);
            if (contentUnread != null && contentUnread.Count > 0)
            {
                pendingAction = FriendModule.ActionId.SendConent;
            }
        }

        NGUITools.SetActive(SprIsNew.gameObject, pendingAction == FriendModule.ActionId.SendConent);

        // Additon and Delete records swap the friend block for the system tip block and hide the
        // new marker. Any other action shows the friend block, with the marker on unless the
        // action is None: a friend with 2 unread messages gets SendConent and shows the marker.
        if (pendingAction == FriendModule.ActionId.Additon
            || pendingAction == FriendModule.ActionId.Delete)
        {
            NGUITools.SetActive(ObjSysTips, true);
            NGUITools.SetActive(ObjFriend, false);
            NGUITools.SetActive(SprIsNew.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(ObjSysTips, false);
            NGUITools.SetActive(ObjFriend, true);
            NGUITools.SetActive(SprIsNew.gameObject, pendingAction != FriendModule.ActionId.None);
        }
    }

    public override void SetItemData(FriendData data)
    {
        base.SetItemData(data);
        NGUITools.SetActive(ObjOffLine.gameObject, data.Status == EnumFriendStatus.OffLine);

        // Invite is shown only inside a room, and there only for online friends.
        if (RoomModule.Instance.GetCurrentRoomData == null)
        {
            NGUITools.SetActive(BtnInvite.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(BtnInvite.gameObject, data.Status == EnumFriendStatus.OnLine);
        }
    }

    private void BtnCha_Click(ButtonScript obj, object args, object param1, object param2)
    {
        FriendModule.Instance.OpenChatUI(FriData);
    }

    /// <summary>
    /// Builds the invite text from the player's name and the room id, appends the password when the
    /// room has one, and sends it to this friend as an ordinary chat message. It reads the current
    /// room without a check; SetItemData shows the button only when a current room exists.
    /// </summary>
    private void BtnInvite_Click(ButtonScript obj, object args, object param1, object param2)
    {
        RoleInfo role = PlayerModule.Instance.Role;
        RoomData data = RoomModule.Instance.GetCurrentRoomData;
        string inviteMgs = role.Name + "邀请你进入房间" + data.RoomID;
        if (data.HasPassword)
        {
            inviteMgs += ",密码: " + RoomModule.Instance.GetCurrentRoomData.RoomPass;
        }
        FriendModule.Instance.SendMsgContent(FriData.RoleID, inviteMgs);
    }

    private void BtnDelete_Click(ButtonScript obj, object args, object param1, object param2)
    {
        FriendModule module = ModuleManager.Instance.GetModule<FriendModule>();
        if (FriData != null)
        {
            module.SendMsgADS(FriendModule.ActionId.Delete, FriData.RoleID);
        }
    }

    /// <summary>
    /// Answers the stored request with its target role id and record id. The button is shown only
    /// for rows built from an unread record.
    /// </summary>
    private void BtnAgree_Click(ButtonScript obj, object args, object param1, object param2)
    {
        FriendModule.Instance.SendMsgAgrOrRef(FriendModule.ActionId.Agree, _dataUnread.Target.RoleID, _dataUnread.Id);
    }

    private void BtnRefuse_Click(ButtonScript obj, object args, object param1, object param2)
    {
        FriendModule.Instance.SendMsgAgrOrRef(FriendModule.ActionId.Refuse, _dataUnread.Target.RoleID, _dataUnread.Id);
    }
}
