/*
 * Window listing friends to invite into the current room. Opening it asks FriendModule to refresh
 * friend status. The list is built only when the "friend_status" notification arrives; friends are
 * then sorted by status and handed to the GridView. The subscription made in OnLoad is removed in
 * OnRelease.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FriendInviteUI : BaseUI
{
    public GridView GridFriends;
    GameObject _prefabFriend;

    public override EnumUIType GetUIType()
    {
        return EnumUIType.theFriendInviteUI;
    }

    protected override void OnLoad()
    {
        UIExtraManager.SetUIToMessageBlock(this.gameObject, BtnClose_Click, true, true, 0.8f);
        UIManager.Instance.Set2Top(this.gameObject);

        Singleton<MessageController>.Instance.AddNotification("friend_status", EventFriendStatus);

        _prefabFriend = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/FriendInviteItem") as GameObject;

        base.OnLoad();
    }

    protected override void OnLoadData()
    {
        base.OnLoadData();
        FriendModule.Instance.RefreshFriendStatus(false);
    }

    private void EventFriendStatus(Notification notify)
    {
        RefreshContent();
    }

    /// <summary>
    /// Reports the number of friends plus the number of unread entries.
    /// </summary>
    private int GetNumOfRows(GridView gridView)
    {
        return FriendModule.Instance.GetFriend().Count + FriendModule.Instance.GetUnread().Count;
    }

    private void RefreshContent()
    {
        List<FriendData> listFriend = new List<FriendData>();
        var dicFriendData = FriendModule.Instance.GetFriend();
        foreach (var item in dicFriendData)
        {
            listFriend.Add(item.Value);
        }

        listFriend.Sort(ComparisonStatus);
        List<object> data = new List<object>();
        foreach (var item in listFriend)
        {
            data.Add(item);
        }
        UpdatePageInfo(data);
    }

    /// <summary>
    /// When either status is at or below OnLine, the higher value sorts first. When both are above
    /// it, the lower value sorts first: with both above OnLine, values 3 and 5 put 3 before 5.
    /// </summary>
    private int ComparisonStatus(FriendData x, FriendData y)
    {
        var s1 = (int)x.Status;
        var s2 = (int)y.Status;

        if (s1 <= (int)EnumFriendStatus.OnLine || s2 <= (int)EnumFriendStatus.OnLine)
        {
            return s2.CompareTo(s1);
        }

        return s1.CompareTo(s2);
    }

    /// <summary>
    /// Each row the grid asks for gets a new FriendInviteItem parented to the grid.
    /// </summary>
    private ListItemBase GetFriendItem(GridView gridView, int idx)
    {
        GameObject clone = NGUITools.AddChild(GridFriends.gameObject, _prefabFriend);
        return clone.GetComponent<FriendInviteItem>();
    }

    private void BtnClose_Click(GameObject obj)
    {
        UIManager.Instance.CloseMutexUI(EnumUIType.theFriendInviteUI);
    }

    /// <summary>
    /// The row count and row factory are set before InitViewList runs on the given list.
    /// </summary>
    private void UpdatePageInfo(List<object> list)
    {
        GridFriends.numOfRows = GetNumOfRows;
        GridFriends.itemForRowAtIndexPath = GetFriendItem;

        StartCoroutine(GridFriends.InitViewList(list, UIScrollView.Movement.Vertical, this, null, null));
    }

    protected override void OnRelease()
    {
        Singleton<MessageController>.Instance.RemoveNotification("friend_status", EventFriendStatus);
        base.OnRelease();
    }
}
