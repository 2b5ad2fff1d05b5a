/*
 * A popup that lists friend search results. OnLoad makes clicks outside the popup close it, raises
 * the popup and its scroll panel to the top, loads the row prefab and subscribes to friend_search.
 * Each notification carrying a List<FriendData> refills the cached rows through
 * Utilities.SetListData and re-lays out the grid. OnRelease unsubscribes and empties the row
 * cache.
 */
using System.Collections.Generic;
using UnityEngine;

public class FriendSearchResultUI : BaseUI
{

    public UIPanel ViewFriends;
    public UIGrid GridFriends;
    public GameObject ObjSearchNode;
    public GameObject ObjSearchResult;
    GameObject _objSearchTool;
    GameObject _objSearchItem;
    List<FriendSearchItem> _listSearch = new List<FriendSearchItem>();

    public override EnumUIType GetUIType()
    {
        return EnumUIType.theFriendSearchUI;
    }

    protected override void OnLoad()
    {
        base.OnLoad();

        UIExtraManager.SetUIToMessageBlock(gameObject, ButtonOnClick_Close);
        UIManager.Instance.Set2Top(gameObject);
        UIManager.Instance.Set2Top(ViewFriends.gameObject);

        _objSearchItem = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/FriendSearchItem") as GameObject;

        Singleton<MessageController>.Instance.AddNotification("friend_search", EventFriendSearch);
    }

    protected override void OnLoadData()
    {
        base.OnLoadData();

    }

    void RefreshContent(List<FriendData> list)
    {
        // ObjSearchResult is active only when the search returned nothing.
        if (list.Count == 0)
        {
            Utilities.SetActive(ObjSearchResult, true);
        }
        else
        {
            Utilities.SetActive(ObjSearchResult, false);
        }
        // _listSearch persists between searches and is given to SetListData together with a
        // factory for new rows and a setter that fills each row.
        Utilities.SetListData<FriendSearchItem, FriendData>(_listSearch, list, EventGetItem, EventSetData);
        // The grid is repositioned after the rows change so that new or refilled rows are laid
        // out.
        GridFriends.Reposition();
    }


    private FriendSearchItem EventGetItem()
    {
        GameObject item = NGUITools.AddChild(GridFriends.gameObject, _objSearchItem);
        return item.GetComponent<FriendSearchItem>();
    }

    private void EventSetData(FriendSearchItem arg1, FriendData arg2)
    {
        arg1.SetItemCellData(arg2, null);
    }


    void ButtonOnClick_Close(GameObject go)
    {
        UIManager.Instance.CloseMutexUI(new EnumUIType[] { EnumUIType.theFriendSearchUI });
    }

    void BtnClose_Click(GameObject obj)
    {
        UIManager.Instance.CloseMutexUI(new EnumUIType[] { EnumUIType.theFriendSearchUI });
    }

    void EventFriendSearch(Notification notify)
    {
        // Null content or content of another type logs an error and leaves the shown rows
        // unchanged.
        List<FriendData> _friedList = notify.Content as List<FriendData>;
        if (_friedList != null)
        {
            RefreshContent(_friedList);
        }
        else
        {
            GameDebug.LogError("EventFriendSearch");
        }
    }
    protected override void OnRelease()
    {
        base.OnRelease();
        Singleton<MessageController>.Instance.RemoveNotification("friend_search", EventFriendSearch);
        // Clear only drops the row references, and the row GameObjects are not destroyed here.
        _listSearch.Clear();
    }
}
