/*
 * Room list tab that shows rooms page by page through RoomModule. Each "room_list" notification
 * rebuilds _listData from pages 1 to Count of RoomModule.MapRooms, in order. SendMsgGetRoomList
 * asks for a page that continues after the previous page's last room. The grid is set up on the
 * first notification and only updated after that.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 房间列表（主界面的房间页 Panel_RoomListUI）
/// 列表由 "room_list" 刷新：所有已取到的页的房间，最后一页后面还有房间时加一个下一页号，
/// RoomListItem 显示到它时调用 SendMsgGetRoomList 取那一页；创建按钮打开没有房间数据的创建房间界面
/// </summary>
public class RoomListUI : BaseUI
{
    public GridView GridRooms;
    public UIButton BtnCreate;

    GameObject _prefabRoom;
    GameObject _prefabIdentity;
    List<object> _listData = new List<object>();
    bool _isInit;

    public override EnumUIType GetUIType()
    {
        return EnumUIType.theRoomListUI;
    }

    protected override void OnLoad()
    {
        base.OnLoad();
        // Both prefabs are loaded once here and reused for every row that GetRoomItem builds.
        _prefabRoom = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/RoomListItem") as GameObject;
        _prefabIdentity = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/RoomListSmallItem") as GameObject;
        Singleton<MessageController>.Instance.AddNotification("room_list", EventRoomList);
        UIExtraManager.SetButtonEventHandler(BtnCreate.gameObject, EnumButtonEvent.OnClick, BtnCreate_Click);
    }

    // 作为主界面的子面板时不经过 Release，在销毁时移除监听
    void OnDestroy()
    {
        Singleton<MessageController>.Instance.RemoveNotification("room_list", EventRoomList);
    }

    /// <summary>
    /// 取第 page 页：接在上一页最后一个房间之后
    /// </summary>
    public void SendMsgGetRoomList(int page)
    {
        // When no page page-1 is found, for example for page 1, the request covers all room types
        // from room ID 0. Later pages reuse the previous page's room type and its last room ID as
        // the starting point.
        RoomListData last = RoomModule.Instance.GetRoomDataList(page - 1);
        if (last != null)
        {
            RoomModule.Instance.SendRoomListMessage(last.RoomType, last.GetLastRoom().RoomID);
        }
        else
        {
            RoomModule.Instance.SendRoomListMessage(MatchGameType.All, 0);
        }
    }

    /// <summary>
    /// Content 为新的一页 RoomListData，没有更多房间时为 null
    /// </summary>
    void EventRoomList(Notification notify)
    {
        Dictionary<int, RoomListData> mapRooms = RoomModule.Instance.MapRooms;
        _listData = new List<object>();
        // Pages are read by key from 1 to Count, so MapRooms must be keyed without gaps starting
        // at 1.
        for (int page = 1; page <= mapRooms.Count; page++)
        {
            foreach (KeyValuePair<int, RoomData> kv in mapRooms[page].MapRooms)
            {
                _listData.Add(kv.Value);
            }
        }
        // The extra entry is an int, not a RoomData. For example, three loaded pages whose last
        // page has more rooms end the list with the number 4.
        if (mapRooms.Count > 0 && mapRooms[mapRooms.Count].HasNextRoom)
        {
            _listData.Add(mapRooms.Count + 1);
        }

        // _listData is a new list on every notification, so it is passed to the grid each time;
        // GetNumOfRows reads the same field.
        if (_isInit)
        {
            GridRooms.UpdateList(_listData);
        }
        else
        {
            // Both callbacks are assigned only once, before the first InitViewList; later
            // refreshes reuse them through UpdateList.
            GridRooms.numOfRows = GetNumOfRows;
            GridRooms.itemForRowAtIndexPath = GetRoomItem;
            StartCoroutine(GridRooms.InitViewList(_listData, UIScrollView.Movement.Vertical, this));
            _isInit = true;
        }
    }

    int GetNumOfRows(GridView gridView)
    {
        return _listData.Count;
    }

    ListItemBase GetRoomItem(GridView gridView, int idx)
    {
        // Every row is built from the RoomListItem prefab whatever idx is, and is handed the
        // RoomListSmallItem prefab through Initial.
        GameObject go = NGUITools.AddChild(GridRooms.gameObject, _prefabRoom);
        RoomListItem item = go.GetComponent<RoomListItem>();
        item.Initial(_prefabIdentity);
        return item;
    }

    void BtnCreate_Click(ButtonScript obj, object args, object param1, object param2)
    {
        UIManager.Instance.OpenMutexUI(false, EnumUIType.theRoomCreateUI, null);
    }
}
