/*
 * Pop-up action menu for a seat in the room view. Initial stores the menu item prefab and wires
 * the mask. SetItemData fills the menu with the given actions, sizes the background and marks the
 * chosen seat as selected. Tapping an action runs it through the friend or room module, then hides
 * the menu and the seat's selection. Tapping the mask hides them without acting.
 */
using System.Collections.Generic;

using UnityEngine;
/// <summary>
/// 房间成员 操作界面
/// </summary>
public class RoomDetailMenu : MonoBehaviour
{

    #region Mono
    public GameObject ObjMask;//遮罩
    public GameObject ObjNode;
    public UIGrid Grid;
    public UISprite SprBg;

    #endregion

    private GameObject _prefab;
    /// <summary>
    /// The seat whose selection marker is shown while the menu is open. SetItemData sets it, and
    /// its marker is hidden when the menu closes.
    /// </summary>
    private RoomDetailItem _selectItem;
    readonly List<RoomDetailMenuItem> _list = new List<RoomDetailMenuItem>();
    public void Initial(GameObject obj)
    {
        _prefab = obj;
        UIExtraManager.SetButtonEventHandler(ObjMask, EnumButtonEvent.OnClick, ObjMask_OnClick, null, null);
    }

    void ObjMask_OnClick(ButtonScript obj, object args, object param1, object param2)
    {
        NGUITools.SetActive(gameObject, false);
        NGUITools.SetActive(_selectItem.ObjSelect, false);
    }

    public void SetItemData(List<RoomActionData> list, RoomDetailItem item)
    {
        Utilities.SetListData(_list, list, EventGetItem, EventSetData);
        // The background height follows the item count plus a fixed margin of 7; for example, 3
        // actions with a cell height of 40 give 127.
        SprBg.height = (int)(list.Count * Grid.cellHeight) + 7;
        Grid.Reposition();
        _selectItem = item;
        NGUITools.SetActive(item.ObjSelect, true);
    }

    void Event_OnClick(ButtonScript obj, object args, object param1, object param2)
    {
        // param1 is the RoomActionData bound to the label in EventSetData.
        var data = param1 as RoomActionData;
        var type = data.ActionTYpe;
        // Add friend, view info and send message use the target's role ID. Kick, owner change and
        // seat change use the seat index.
        switch (type)
        {
            case EnumRoomActionType.AddFriend:
                FriendModule.Instance.SendMsgADS(FriendModule.ActionId.Additon, data.Target.battlePlayerData.RoleID);
                break;
            case EnumRoomActionType.ViewInfo:
                UIManager.Instance.OpenMutexUI(false, true, EnumUIType.theRoleDetailUI, data.Target.battlePlayerData.RoleID);
                break;
            case EnumRoomActionType.ChangeIndex:
                ChangeIndex(data);
                break;
            case EnumRoomActionType.KickPlayer:
                RoomModule.Instance.SendKickPlayerMessage(data.Target.index);
                break;
            case EnumRoomActionType.ChangeOwner:
                RoomModule.Instance.SendChangeOwnerMessage(data.Target.index);
                break;
            case EnumRoomActionType.SendMsg:
                var friend = FriendModule.Instance.GetFriend(data.Target.battlePlayerData.RoleID);
                FriendModule.Instance.OpenChatUI(friend);
                break;
            default:
                break;
        }
        // This runs after every action, including unhandled types, so the menu closes after any
        // tap.
        NGUITools.SetActive(_selectItem.ObjSelect, false);
        NGUITools.SetActive(gameObject, false);

    }

    void ChangeIndex(RoomActionData data)
    {
        // A seat change checks the local player's own seat. If that player is speaking or queued
        // to speak, a confirmation is shown first, with the action data carried to the OK handler.
        // Otherwise the request is sent at once.
        var rPlayer = RoomModule.Instance.GetPlayerData(PlayerModule.Instance.Role.RoleID);
        if (RoomModule.Instance.IsRoomTalking(rPlayer.Index))
        {
            UIPanelManager.Instance.OpenDoubleMessageBox("交换位置将停止发言", BtnConfire_MsgOK, BtnConfire_MsgCancel, data, true);
        }
        else if (RoomModule.Instance.InRoomTalkList(rPlayer.Index))
        {
            UIPanelManager.Instance.OpenDoubleMessageBox("交换位置,需要重新加入麦序", BtnConfire_MsgOK, BtnConfire_MsgCancel, data, true);
        }
        else
        {
            RoomModule.Instance.SendChangeIndexMessage(data.Target.index);
        }

    }
    protected void BtnConfire_MsgOK(ButtonScript obj, object args, object param1, object param2)
    {
        var data = param1 as RoomActionData;
        RoomModule.Instance.SendChangeIndexMessage(data.Target.index);
    }

    /// <summary>
    /// Cancel sends nothing and leaves the seat unchanged.
    /// </summary>
    protected void BtnConfire_MsgCancel(ButtonScript obj, object args, object param1, object param2)
    {
    }
    private void EventSetData(RoomDetailMenuItem item, RoomActionData data)
    {
        item.LabText.text = GameLanguageHelp.GetLangRoomAction(data.ActionTYpe);
        // Each label is its own button, bound to its action data.
        UIExtraManager.SetButtonEventHandler(item.LabText.gameObject, EnumButtonEvent.OnClick, Event_OnClick, data, null);
    }

    private RoomDetailMenuItem EventGetItem()
    {
        GameObject obj = NGUITools.AddChild(Grid.gameObject, _prefab);
        return obj.GetComponent<RoomDetailMenuItem>();
    }
}

public class RoomDetailMenuItem : MonoBehaviour
{
    public UILabel LabText;


}

/// <summary>
/// Pairs an action with the seat it targets; ToString returns the action name.
/// </summary>
public class RoomActionData
{
    public EnumRoomActionType ActionTYpe;
    public RoomPlayerData Target;

    public RoomActionData(EnumRoomActionType type, RoomPlayerData tar)
    {
        ActionTYpe = type;
        Target = tar;
    }

    public override string ToString()
    {
        return ActionTYpe.ToString();
    }
}
