/*
 * Row in the invite list, built from either a friend or an unread request record. It shows the
 * friend's online state, plus an invite button while the player is in a room. Clicking invite
 * sends a room invite to an online friend and shows a tip for other listed states.
 */
using UnityEngine;

public class FriendInviteItem : FriendGridItemInfo
{
    public UIButton BtnInvite;

    public GameObject ObjOnLine;
    public GameObject ObjOffLine;
    public GameObject ObjInRoom;
    public GameObject ObjPlayGame;
    public GameObject ObjBg;

    protected override void RegistEvent()
    {
        base.RegistEvent();
        UIExtraManager.SetButtonEventHandler(BtnInvite.gameObject, EnumButtonEvent.OnClick, BtnInvite_Click, null, null);
    }

    /// <summary>
    /// An unread record is shown through its Target friend, and for an addition request the name
    /// label is replaced with the request text. Plain FriendData goes straight to the base cell.
    /// </summary>
    public override void SetItemCellData(object data, UnityEngine.Component manager)
    {
        var dataUnread = data as FriendUnreadData;
        var pendingAction = FriendModule.ActionId.None;

        if (dataUnread != null)
        {
            base.SetItemCellData(dataUnread.Target, manager);

            if (dataUnread.ActionId == FriendModule.ActionId.Additon)
            {
                LabName.text = dataUnread.Target.Name + "请求添加您为好友";
            }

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

        // Rows with an even ItemIndex show the background, giving alternating stripes: rows 0, 2
        // and 4 are shaded.
        NGUITools.SetActive(ObjBg, ItemIndex % 2 == 0);
    }

    /// <summary>
    /// Each status marker is shown only when Status matches it. The invite button is visible only
    /// while RoomModule reports a current room.
    /// </summary>
    public override void SetItemData(FriendData data)
    {
        base.SetItemData(data);
        Utilities.SetActive(ObjOnLine.gameObject, data.Status == EnumFriendStatus.OnLine);
        Utilities.SetActive(ObjOffLine.gameObject, data.Status == EnumFriendStatus.OffLine);
        Utilities.SetActive(ObjInRoom.gameObject, data.Status == EnumFriendStatus.InTheRoom);
        Utilities.SetActive(ObjPlayGame.gameObject, data.Status == EnumFriendStatus.PlayGame);

        if (RoomModule.Instance.GetCurrentRoomData == null)
        {
            NGUITools.SetActive(BtnInvite.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(BtnInvite.gameObject, true);
        }
    }

    private void BtnCha_Click(ButtonScript obj, object args, object param1, object param2)
    {
        FriendModule.Instance.OpenChatUI(FriData);
    }

    private void BtnInvite_Click(ButtonScript obj, object args, object param1, object param2)
    {
        var reqTips = string.Empty;
        // Only OnLine sends the invite, and it returns without a tip. The other listed states set
        // the tip text shown after the switch.
        switch (FriData.Status)
        {
            case EnumFriendStatus.OnLine:
                {
                    FriendModule.Instance.InviteFriend(FriData);
                }
                return;
            case EnumFriendStatus.InTheRoom:
                {
                    reqTips = "该好友已经在房间中";
                }
                break;
            case EnumFriendStatus.OffLine:
                {
                    reqTips = "该好友不在线";
                }
                break;
            case EnumFriendStatus.PlayGame:
                {
                    reqTips = "正在游戏";
                }
                break;
        }

        UIPanelManager.Instance.OpenMessageTips(reqTips, 3.0f);
    }

    private void BtnDelete_Click(ButtonScript obj, object args, object param1, object param2)
    {
        FriendModule module = ModuleManager.Instance.GetModule<FriendModule>();
        if (FriData != null)
        {
            module.SendMsgADS(FriendModule.ActionId.Delete, FriData.RoleID);
        }
    }
}
