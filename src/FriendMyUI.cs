/*
 * Shows the player's friends, preceded by pending addition requests, in a GridView that is rebuilt
 * whenever a friend_lists, friend_status or friend_unread notification arrives while the object is
 * enabled. Awake loads the search tool and row prefabs once and places a search tool instance
 * under ObjSearchNode. Each notification handler calls RefreshContent, which merges both kinds of
 * data into one object list and hands it to UpdatePageInfo. The first such call wires the grid's
 * row-count and row-factory callbacks and starts its initialisation coroutine, and every later
 * call only pushes the new list.
 */
using System.Collections.Generic;
using UnityEngine;

public class FriendMyUI : MonoBehaviour
{
    public UIButton BtnClose;
    public GridView GridFriends;
    public GameObject ObjSearchNode;

    public UIButton BtnLeft;
    public UIButton BtnRight;
    public UILabel LabPageNum;

    private readonly int PAGE_SHOW_COUNT = 10;
    int _curPageIdx = 1;


    public GameObject ObjEmpty;

    GameObject _objSearch;
    GameObject _prefabFriend;

    /// <summary>
    /// False until UpdatePageInfo first runs with a grid present; it is never reset, so re-enabling
    /// the panel keeps the grid already set up and later refreshes go through UpdateList.
    /// </summary>
    bool _isInit;
    // Use this for initialization

    private void Awake()
    {
        _objSearch = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/FriendSearchTool") as GameObject;
        _prefabFriend = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/FriendMyItem") as GameObject;
       
        // Awake runs once per component, so only one search tool instance is created however often
        // the panel is enabled.
        NGUITools.AddChild(ObjSearchNode, _objSearch);
    }
    void OnEnable()
    {
        UIManager.Instance.Set2Top(gameObject);
        // These subscriptions are removed in OnDisable, so the list is only rebuilt while the
        // panel is visible.
        Singleton<MessageController>.Instance.AddNotification("friend_lists", EventFriendLists);
        Singleton<MessageController>.Instance.AddNotification("friend_status", EventFriendStatus);
        Singleton<MessageController>.Instance.AddNotification("friend_unread", EventFriendUnread);

    }


    void OnDisable()
    {
        _curPageIdx = 1;
        Singleton<MessageController>.Instance.RemoveNotification("friend_lists", EventFriendLists);
        Singleton<MessageController>.Instance.RemoveNotification("friend_status", EventFriendStatus);
        Singleton<MessageController>.Instance.RemoveNotification("friend_unread", EventFriendUnread);
    }


    void EventFriendStatus(Notification notify)
    {
        RefreshContent();
    }

    void EventFriendLists(Notification notify)
    {
        RefreshContent();
    }

    void EventFriendUnread(Notification notify)
    {
        RefreshContent();
    }

    /// <summary>
    /// The row count is read from the module, not from the list passed to the grid; like that
    /// list it counts only the addition requests among the unread entries.
    /// </summary>
    private int GetNumOfRows(GridView gridView)
    {
        // Example: 4 friends and 2 pending addition requests give 6 rows.
        return FriendModule.Instance.GetFriend().Count+ FriendModule.Instance.GetUnread(-1, FriendModule.ActionId.Additon).Count;
    }

    void RefreshContent()
    {
        List<FriendUnreadData> listUnDatas = FriendModule.Instance.GetUnread(-1, FriendModule.ActionId.Additon);//添加的时候才出现申请

        List<FriendData> listDatas = new List<FriendData>();
        var _friedList = FriendModule.Instance.GetFriend();
        foreach (KeyValuePair<int, FriendData> kv in _friedList)
        {
            listDatas.Add(kv.Value);
        }
        listUnDatas.Sort((x, y) => { return x.ActionId.CompareTo(y.ActionId); });
        // This sort runs last and so sets the final order, with the earliest Time first.
        listUnDatas.Sort((x, y) => { return x.Time.CompareTo(y.Time); });
        // The friends sort within their block, which always follows every request in the combined
        // list.
        listDatas.Sort(ComparisonStatus);
        // The list holds objects so that the grid gets both FriendUnreadData and FriendData rows,
        // with requests first.
        List<object> list = new List<object>();
        foreach (FriendUnreadData data in listUnDatas)
        {
            list.Add(data);
        }
        foreach (FriendData data in listDatas)
        {
            list.Add(data);
        }

        UpdatePageInfo(list);
        // The empty-state object shows only when there are neither requests nor friends.
        NGUITools.SetActive(ObjEmpty, list.Count == 0);
    }
    /// <summary>
    /// When either status is OnLine or lower, the larger value sorts first; between two statuses
    /// above OnLine, the smaller value sorts first.
    /// </summary>
    private int ComparisonStatus(FriendData x, FriendData y)
    {
        int a = (int)x.Status;
        int b = (int)y.Status;
        if (a <= (int)EnumFriendStatus.OnLine || b <= (int)EnumFriendStatus.OnLine)
        {
            return b.CompareTo(a);
        }
        //剩下的情况下按状态排序
        else
        {
            return a.CompareTo(b);
        }
    }
    /// <summary>
    /// Ignores idx and instantiates a new row from the prefab on each call under GridFriends.
    /// </summary>
    private ListItemBase GetFriendItem(GridView gridView, int idx)
    {
        GameObject item = NGUITools.AddChild(GridFriends.gameObject, _prefabFriend);
        return item.GetComponent<FriendMyItem>();
    }


    private void BtnClose_Click(ButtonScript obj, object args, object param1, object param2)
    {
        UIManager.Instance.CloseMutexUI(new EnumUIType[] { EnumUIType.theMyFriendUI });
    }

    void UpdatePageInfo(List<object> list)
    {
        // With no grid nothing happens and _isInit stays false, so a later call still takes the
        // init path.
        if (GridFriends != null)
        {
            if (_isInit)
            {
                GridFriends.UpdateList(list);
            }
            else
            {
                // The callbacks are assigned before the coroutine starts so that they are in place
                // when the grid builds its rows.
                GridFriends.numOfRows = GetNumOfRows;
                GridFriends.itemForRowAtIndexPath = GetFriendItem;
                StartCoroutine(GridFriends.InitViewList(list, UIScrollView.Movement.Vertical));
                // This is set at once, not when the coroutine ends, so a refresh that arrives
                // during initialisation goes to UpdateList.
                _isInit = true;
            }
        }
    }
}
