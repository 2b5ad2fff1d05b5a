/*
 * Shows the seats of the current room and opens an action menu for a tapped seat. Seats come from
 * the current room's player slots or, when no room is current, from the game module's battle
 * players. The list is rebuilt on load and whenever the "room_data_refresh" notification fires;
 * OnLoad adds that notification and OnRelease removes it. Each seat button carries its data and
 * item, so the click handler can build the right actions and position the shared menu.
 */
using System.Collections.Generic;

using UnityEngine;

public class RoomDetailUI : BaseUI
{
    #region Mono
    public UIGrid Grid;
    #endregion
    private GameObject _prefabItem;
    private GameObject _prefabMenu;
    private GameObject _prefabMenuItem;
    /// <summary>
    /// Created on the first seat click and reused afterwards.
    /// </summary>
    private RoomDetailMenu _menu;
    /// <summary>
    /// Seat items are reused across refreshes.
    /// </summary>
    readonly List<RoomDetailItem> _listItems = new List<RoomDetailItem>();
    public override EnumUIType GetUIType()
    {
        return EnumUIType.theRoomDetailUI;
    }


    protected override void OnLoad()
    {
        base.OnLoad();
        UIExtraManager.SetUIToMessageBlock(gameObject, BtnClose_OnClick, true, true, 0.8f);
        UIManager.Instance.Set2Top(gameObject);
        Singleton<MessageController>.Instance.AddNotification("room_data_refresh", EventRefreshRoom);
        _prefabItem = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/RoomDetailItem") as GameObject;
        _prefabMenu = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/RoomDetailMeun") as GameObject;
        _prefabMenuItem = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/RoomDetailMeunItem") as GameObject;

    }

    protected override void OnLoadData()
    {
        base.OnLoadData();
        var data = RoomModule.Instance.GetCurrentRoomData;
        // The refresh is called with a null notification, which the handler does not read.
        EventRefreshRoom(null);
    }

    private void EventRefreshRoom(Notification notify)
    {
        RoomData data = RoomModule.Instance.GetCurrentRoomData;
        List<RoomPlayerData> list = new List<RoomPlayerData>();
        if (data != null)
        {
            // Empty slots become placeholder entries with a 1-based seat number, so slot 0 shows
            // as seat 1 and every seat stays visible.
            for (int i = 0; i < data.RoomPlayerDatas.Length; i++)
            {
                RoomPlayerData item = null;
                if (data.RoomPlayerDatas[i] == null)
                {
                    item = new RoomPlayerData();
                    item.index = i + 1;
                }
                else
                {
                    item = data.RoomPlayerDatas[i];
                }
                list.Add(item);
            }
        }
        else
        {
            // Without a room, seats are built from the battle players, and each keeps its own
            // index. If BattlePlayers is null, the list stays empty.
            GameModule gameModule = ModuleManager.Instance.GetModule<GameModule>();
            if (gameModule.BattlePlayers != null)
            {
                for (int i = 0; i < gameModule.BattlePlayers.Count; i++)
                {

                    RoomPlayerData item = new RoomPlayerData();
                    item.index = gameModule.BattlePlayers[i].Index;
                    item.battlePlayerData = gameModule.BattlePlayers[i];
                    list.Add(item);
                }
            }
        }
        Utilities.SetListData(_listItems, list, EventGetItem, EventCallback);
        Grid.Reposition();

    }

    private void EventCallback(RoomDetailItem arg1, RoomPlayerData arg2)
    {
        arg1.SetItemData(arg2);
        // The seat data goes in param1 and the item in param2, and EventClickItem casts them back
        // in that order.
        UIExtraManager.SetButtonEventHandler(arg1.ObjEvent, EnumButtonEvent.OnClick, EventClickItem, arg2, arg1);
    }

    private RoomDetailItem EventGetItem()
    {
        GameObject obj = NGUITools.AddChild(Grid.gameObject, _prefabItem);
        return obj.GetComponent<RoomDetailItem>();
    }


    /// <summary>
    /// 玩家详情
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="args"></param>
    /// <param name="param1"></param>
    /// <param name="param2"></param>
    private void EventClickItem(ButtonScript obj, object args, object param1, object param2)
    {
        RoomPlayerData data = param1 as RoomPlayerData;
        RoomDetailItem detailItem = param2 as RoomDetailItem;
        List<RoomActionData> listActions = new List<RoomActionData>();
        var player = data.battlePlayerData;
        if (player != null)
        {
            // An occupied seat always offers view info. Only the room owner may kick or hand over
            // ownership, and never to themselves. Other players get add friend or send message,
            // depending on whether they are already friends. For example, an owner tapping a
            // non-friend gets view, kick, change owner and add friend.
            bool isOther = player.RoleID != PlayerModule.Instance.Role.RoleID;
            listActions.Add(new RoomActionData(EnumRoomActionType.ViewInfo, data));
            if (RoomModule.Instance.RoomIsMine())
            {
                if (isOther)
                {
                    listActions.Add(new RoomActionData(EnumRoomActionType.KickPlayer, data));
                    listActions.Add(new RoomActionData(EnumRoomActionType.ChangeOwner, data));
                }

            }
            if (isOther)
            {
                var friend = FriendModule.Instance.GetFriend(data.battlePlayerData.RoleID);
                if (friend == null)
                {
                    listActions.Add(new RoomActionData(EnumRoomActionType.AddFriend, data));
                }
                else
                {
                    listActions.Add(new RoomActionData(EnumRoomActionType.SendMsg, data));
                }
            }
        }
        else if (RoomModule.Instance.ShowUserRoomTips())
        {
            listActions.Add(new RoomActionData(EnumRoomActionType.ChangeIndex, data));
        }
        if (_menu == null)
        {
            _menu = NGUITools.AddChild(gameObject, _prefabMenu).GetComponent<RoomDetailMenu>();
            _menu.Initial(_prefabMenuItem);
        }
        NGUITools.SetActive(_menu.gameObject, true);
        _menu.SetItemData(listActions, detailItem);
        // The menu is placed at the tapped seat and raised above other UI.
        _menu.ObjNode.transform.position = obj.transform.position;
        UIManager.Instance.Set2Top(_menu.gameObject);
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    /// <param name="obj"></param>
    private void BtnClose_OnClick(GameObject obj)
    {
        UIManager.Instance.CloseMutexUI(GetUIType());
    }
    protected override void OnRelease()
    {
        base.OnRelease();
        Singleton<MessageController>.Instance.RemoveNotification("room_data_refresh", EventRefreshRoom);
    }
}
