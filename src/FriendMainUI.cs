/*
 * Friends panel on the main screen. It shows a friend list in a GridView, a button that centres
 * the main UI on the friend panel, and a pending marker for unread items. Start asks FriendModule
 * for the friend and message lists and draws what is already known. After that, "friend_lists" and
 * "friend_status" notifications redraw the list and "friend_unread" toggles the marker, all
 * subscribed only while the component is enabled.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FriendMainUI : MonoBehaviour
{
    public const string PREFAB_SEARCH = "FriendSearchTool";
    public const string PREFAB_SEARCH_ITEM = "FriendSearchItem";
    public const string PREFAB_SAMPLE_ITEM = "FriendSampleItem";
    public const string PREFAB_MYFRIEND_ITEM = "FriendMyItem";
    public const string PREFAB_CHAT_LEFT_ITEM = "FriendChatItem_Left";
    public const string PREFAB_CHAT_RIGHT_ITEM = "FriendChatItem_Right";
    public const string PREFAB_UNREAD_ITEM = "FriendUnreadItem";
    public const string PREFAB_CHAT_ICON_ITEM = "FriendChatIconItem";
    public const string PREFAB_CHAT_INVITE_ITEM = "FriendInviteItem";

    public UIButton BtnOpenFriend;

    public GridView GridFriends;
    public UIScrollView ViewFriends;

    private GameObject _prefabSampleItem;

    public GameObject ObjPending;

    private void Awake()
    {
        UIExtraManager.SetButtonEventHandler(BtnOpenFriend.gameObject, EnumButtonEvent.OnClick, BtnOpenFriend_Click, null, null);

        _prefabSampleItem = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/FriendSampleItem") as GameObject;
    }

    private void Start()
    {
        // The requested lists come back through notifications, so the RefreshFriendList call below
        // shows only data the module already holds.
        FriendModule.Instance.SendMsgFriendList(-1);
        FriendModule.Instance.SendMsgMsgList(0);

        RefreshFriendList();
    }

    private void BtnOpenFriend_Click(ButtonScript obj, object args, object param1, object param2)
    {
        MainUI.GetMainUI().CenterPanel(EnumMainDragPanelType.Panel_Friend);
    }

    private void EventFriendLists(Notification notify)
    {
        RefreshFriendList();
    }

    private void EventFriendStatus(Notification notify)
    {
        RefreshFriendList();
    }

    private void EventFriendUnread(Notification notify)
    {
        // Shown when the module holds any unread item, hidden when it holds none.
        NGUITools.SetActive(ObjPending, FriendModule.Instance.GetUnread().Count > 0);
    }

    /// <summary>
    /// Copies the friend dictionary's values into an object list for the grid.
    /// </summary>
    private void RefreshFriendList()
    {
        List<object> listDate = new List<object>();

        var dicTemp = FriendModule.Instance.GetFriend();

        foreach (var item in dicTemp)
        {
            listDate.Add(item.Value);
        }

        // With fewer than 5 friends, one blank entry is appended: 3 friends give the grid 4
        // entries, while 5 or more friends add none.
        if (listDate.Count < 5)
        {
            listDate.Add(new object());
        }

        GridFriends.numOfRows = GetNumOfRows;
        GridFriends.itemForRowAtIndexPath = GetFriendItem;
        StartCoroutine(GridFriends.InitViewList(listDate, UIScrollView.Movement.Vertical, this, null, null));
        GridFriends.Reposition();
    }

    /// <summary>
    /// Gives the grid a fixed row count regardless of how many friends exist.
    /// </summary>
    private int GetNumOfRows(GridView gridView)
    {
        return 10;
    }

    /// <summary>
    /// Every row is a new FriendSampleItem instance parented to the grid.
    /// </summary>
    private ListItemBase GetFriendItem(GridView gridView, int idx)
    {
        GameObject clone = NGUITools.AddChild(GridFriends.gameObject, _prefabSampleItem);
        return clone.GetComponent<FriendSampleItem>();
    }

    private void OnEnable()
    {
        Singleton<MessageController>.Instance.AddNotification("friend_lists", EventFriendLists);
        Singleton<MessageController>.Instance.AddNotification("friend_status", EventFriendStatus);
        Singleton<MessageController>.Instance.AddNotification("friend_unread", EventFriendUnread);
    }

    private void OnDisable()
    {
        Singleton<MessageController>.Instance.RemoveNotification("friend_lists", EventFriendLists);
        Singleton<MessageController>.Instance.RemoveNotification("friend_status", EventFriendStatus);
        Singleton<MessageController>.Instance.RemoveNotification("friend_unread", EventFriendUnread);
    }
}
