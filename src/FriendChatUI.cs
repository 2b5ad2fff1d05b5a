/*
 * Runs the one-to-one friend chat window. It has a strip of contact icons and a scrolling table of
 * message bubbles for the friend currently selected. SetUI hands in the friend, SetFriendData
 * records it and builds the icon list, and OnLoadData loads the bubble prefabs and draws recent
 * history plus the icons. New messages arrive through the "friend_chat" notification and go
 * through the same loadContent coroutine, which draws bubbles from two reusable pools: one for the
 * player's own messages and one for the other side's. Both notifications subscribed in OnLoad are
 * removed in OnRelease, which also clears the module's current chat id.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Pools instances of one prefab under one parent. Each instance sits in _list while shown and in
/// _temp while hidden, and instances are only deactivated, never destroyed. Init must run before
/// GetUseItem, since CreateItem uses the stored prefab and parent.
/// </summary>
public class PrefabTempFactory
{
    private GameObject _prefab;
    private GameObject _parent;

    /// <summary>
    /// Hidden instances waiting to be reused.
    /// </summary>
    List<GameObject> _temp = new List<GameObject>();
    /// <summary>
    /// Instances currently handed out and active.
    /// </summary>
    List<GameObject> _list = new List<GameObject>();
    public PrefabTempFactory()
    {

    }

    public void Init(GameObject prefab, GameObject parent)
    {
        _prefab = prefab;
        _parent = parent;
    }

    /// <summary>
    /// Reuses the first hidden instance by moving it back to _list and reactivating it, and creates
    /// a new child only when none is hidden. Example: after DisableAll on three bubbles, the next
    /// three calls reuse them and the fourth creates a new one.
    /// </summary>
    public GameObject GetUseItem()
    {
        GameObject useItem = null;
        if (_temp.Count > 0)
        {
            useItem = _temp[0];
            _temp.Remove(useItem);
            _list.Add(useItem);
            NGUITools.SetActive(useItem, true);
        }
        else
        {
            useItem = CreateItem();
        }
        return useItem;
    }

    private GameObject CreateItem()
    {
        GameObject useItem = NGUITools.AddChild(_parent, _prefab);
        _list.Add(useItem);

        return useItem;
    }

    /// <summary>
    /// Moves every handed-out instance into _temp and deactivates it, leaving _list empty, so later
    /// GetUseItem calls recycle these bubbles instead of creating new ones.
    /// </summary>
    public void DisableAll()
    {
        while (_list.Count > 0)
        {
            _temp.Add(_list[0]);
            NGUITools.SetActive(_list[0], false);
            _list.RemoveAt(0);
        }
    }
}

public class FriendChatUI : BaseUI
{
    public UILabel LabName;
    public UILabel LabTemp;

    public UIScrollView View;
    public UITable Table;
    public UIButton BtnClose;

    public UIButton BtnText;
    public UIButton BtnVoice;
    public UIInput InputText;

    public UIGrid GridIcons;
    public UIScrollView ViewIcons;

    private FriendData _friendData;

    private GameObject _prefabRight;
    private GameObject _prefabLeft;

    private GameObject _prefabIcon;

    private List<FriendChatIconItem> _listIcon = new List<FriendChatIconItem>();

    /// <summary>
    /// Pool for messages from the other side; _facRight holds the player's own messages.
    /// </summary>
    PrefabTempFactory _facLeft = new PrefabTempFactory();
    PrefabTempFactory _facRight = new PrefabTempFactory();

    /// <summary>
    /// Contacts shown in the icon strip. It is built once from recent contacts and extended with
    /// each opened friend not yet in it.
    /// </summary>
    List<FriendData> _listIconTempData;

    public override EnumUIType GetUIType()
    {
        return EnumUIType.theFriendChatUI;
    }

    protected override void OnLoad()
    {
        base.OnLoad();

        // Registers EventCloseThis as the callback of the message block set up around this window.
        UIExtraManager.SetUIToMessageBlock(this.gameObject, EventCloseThis, false, true, 0.8f);
        UIManager.Instance.Set2Top(this.gameObject);


        UIManager.Instance.Set2Top(View.gameObject);

        UIManager.Instance.Set2Top(GridIcons.transform.parent.gameObject);

        Singleton<MessageController>.Instance.AddNotification("friend_chat", EventFriendChat);
        Singleton<MessageController>.Instance.AddNotification("friend_unread", EventUnRead);

        UIExtraManager.SetButtonEventHandler(BtnClose.gameObject, EnumButtonEvent.OnClick, BtnClose_Click, null, null);
        UIExtraManager.SetButtonEventHandler(BtnText.gameObject, EnumButtonEvent.OnClick, BtnText_Click, null, null);
        UIExtraManager.SetButtonEventHandler(BtnVoice.gameObject, EnumButtonEvent.OnClick, BtnVoice_Click, null, null);
    }

    protected override void OnLoadData()
    {
        base.OnLoadData();

        _prefabLeft = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/FriendChatItem_Left") as GameObject;
        _prefabRight = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/FriendChatItem_Right") as GameObject;

        // Both pools parent their bubbles to the table, so a single Table.Reposition lays out left
        // and right bubbles together.
        _facLeft.Init(_prefabLeft, Table.gameObject);
        _facRight.Init(_prefabRight, Table.gameObject);

        _prefabIcon = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/FriendChatIconItem") as GameObject;

        RefreshIcons();
        RefreshFriendContent();
    }

    private void RefreshIcons()
    {
        // EventGetItem and EventSetData are passed as the create and fill steps for the contacts
        // in _listIconTempData.
        Utilities.SetListData(_listIcon, _listIconTempData, EventGetItem, EventSetData);
        GridIcons.Reposition();
    }

    /// <summary>
    /// For every contact icon except the open conversation, shows the pending marker when the
    /// module returns an unread content list for that friend. The open friend is skipped because
    /// SetFriendData clears its unread content.
    /// </summary>
    private void EventUnRead(Notification notify)
    {
        for (int i = 0; i < _listIcon.Count; i++)
        {
            var item = _listIcon[i];
            if (item.FriData.RoleID != FriendModule.Instance.CurrentChatRoleId)
            {
                var list = FriendModule.Instance.GetUnReadData(item.FriData.RoleID, FriendModule.ActionId.SendConent);
                Utilities.SetActive(item.ObjPending, list != null);
            }
        }
    }

    /// <summary>
    /// Requires _friendData to have been set by SetFriendData. Draws at most 20 history entries by
    /// dropping from the front of a copy, so 35 entries lose the first 15. _index restarts at 0 for
    /// the new conversation. With no history, only the icons are refreshed.
    /// </summary>
    private void RefreshFriendContent()
    {

        var listData = FriendModule.Instance.GetHistory(_friendData.RoleID);

        if (listData != null)
        {
            var listTemp = new List<ChatMsgData>();
            listTemp.AddRange(listData.ListData);
            while (listTemp.Count > 20)
            {
                listTemp.RemoveAt(0);
            }

            _index = 0;
            StartCoroutine(loadContent(listTemp));
        }

        RefreshIcons();
    }

    /// <summary>
    /// Highlights the icon of the friend whose conversation is open.
    /// </summary>
    private void EventSetData(FriendChatIconItem item, FriendData data)
    {
        item.SetItemCellData(data, this);
        Utilities.SetActive(item.ObjSelect, FriendModule.Instance.CurrentChatRoleId == data.RoleID);
    }

    private FriendChatIconItem EventGetItem()
    {
        GameObject obj = NGUITools.AddChild(GridIcons.gameObject, _prefabIcon);
        return obj.GetComponent<FriendChatIconItem>();
    }

    /// <summary>
    /// Any chat notification clears the input box, but only a message sent to or from the open
    /// friend is appended through loadContent.
    /// </summary>
    private void EventFriendChat(Notification notify)
    {
        InputText.value = string.Empty;
        ChatMsgData msg = notify.Content as ChatMsgData;

        if (msg.To == _friendData.RoleID || msg.From == _friendData.RoleID)
        {
            var listTemp = new List<ChatMsgData>();
            listTemp.Add(msg);
            StartCoroutine(loadContent(listTemp));
        }
    }

    /// <summary>
    /// Running bubble count for the open conversation; it names each bubble and decides whether the
    /// view can be dragged.
    /// </summary>
    int _index = 0;

    /// <summary>
    /// Takes bubbles from the right pool for the player's own messages and from the left pool for
    /// everyone else. Each bubble is named with the running index and parked far below the view
    /// before InitData fills it. Only the last bubble of a batch gets EventShowComplete as its
    /// callback, so the table is laid out once per batch. The whole loop runs before the
    /// coroutine's first yield.
    /// </summary>
    IEnumerator loadContent(List<ChatMsgData> ls)
    {
        RoleInfo role = ModuleManager.Instance.GetModule<PlayerModule>().Role;

        for (int i = 0; i < ls.Count; i++)
        {
            _index++;
            ChatMsgData msg = ls[i];

            GameObject clone = null;

            bool bMine = msg.From == role.RoleID;
            if (bMine)
            {
                clone = _facRight.GetUseItem();
            }
            else
            {
                clone = _facLeft.GetUseItem();
            }

            clone.name = _index.ToString();
            clone.transform.localPosition = new Vector3(0, -9999, 0);

            FriendsChatItem itemCtrl = clone.GetComponent<FriendsChatItem>();
            itemCtrl.isMine = bMine;
            itemCtrl.InitData(msg, 310, LabTemp, true, 0f, false);

            if (i == (ls.Count - 1))
            {
                itemCtrl.CallBack = EventShowComplete;
            }
        }

        // Turns off dragging-when-content-fits only while the conversation has 6 or fewer bubbles
        // in total.
        View.disableDragIfFits = _index <= 6;

        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Lays the table out again, then scrolls to the end when the content is at least as tall as
    /// the panel's clip region and to the start otherwise, so the newest message is visible once
    /// the list overflows.
    /// </summary>
    void EventShowComplete()
    {
        Table.Reposition();
        View.ResetPosition();
        if (NGUIMath.CalculateRelativeWidgetBounds(Table.transform).size.y >= View.panel.finalClipRegion.w)
        {
            View.SetDragAmount(1f, 1f, false);
        }
        else
        {
            View.SetDragAmount(0f, 0f, false);
        }
    }

    private void BtnClose_Click(ButtonScript obj, object args, object param1, object param2)
    {
        EventCloseThis(obj.gameObject);
    }

    private void EventCloseThis(GameObject go)
    {
        UIManager.Instance.CloseMutexUI(EnumUIType.theFriendChatUI);
    }

    /// <summary>
    /// Rejects empty input and input longer than 50 characters with a tip. The box is cleared when
    /// the chat notification comes back, not here.
    /// </summary>
    private void BtnText_Click(ButtonScript obj, object args, object param1, object param2)
    {
        if (string.IsNullOrEmpty(InputText.value))
        {

            UIPanelManager.Instance.OpenMessageTips("输入的内容不能为空", 3.0f);
            return;
        }
        else if (InputText.value.Length > 50)
        {
            UIPanelManager.Instance.OpenMessageTips("输入的内容长度不能大于50", 3.0f);
            return;
        }

        FriendModule.Instance.SendMsgContent(_friendData.RoleID, InputText.value);
    }

    private void BtnVoice_Click(ButtonScript obj, object args, object param1, object param2)
    {

    }

    /// <summary>
    /// The first UI parameter is taken as the FriendData to chat with.
    /// </summary>
    protected override void SetUI(params object[] uiParams)
    {
        base.SetUI(uiParams);

        FriendData data = uiParams[0] as FriendData;
        SetFriendData(data);
    }

    /// <summary>
    /// Marks this friend as the module's current chat and clears its unread content, so EventUnRead
    /// and EventSetData treat it as the open conversation. The friend is appended to the icon list
    /// only when no entry with the same RoleID exists.
    /// </summary>
    private void SetFriendData(FriendData data)
    {
        _friendData = data;
        LabName.text = data.Name;

        FriendModule.Instance.SetCurrentChatId(data.RoleID);
        FriendModule.Instance.RemoveUnread(_friendData.RoleID, FriendModule.ActionId.SendConent);

        if (_listIconTempData == null)
        {
            _listIconTempData = FriendModule.Instance.GetRecentContacts();
        }
        var existing = _listIconTempData.Find((item) =>
        {
            return item.RoleID == _friendData.RoleID;
        });
        if (existing == null)
        {
            _listIconTempData.Add(_friendData);
        }
    }

    /// <summary>
    /// Returns all bubbles to their pools before loading the chosen friend's history, so the
    /// previous conversation's bubbles are reused rather than left in the table.
    /// </summary>
    public void SelectIconItem(FriendData friData)
    {
        _facLeft.DisableAll();
        _facRight.DisableAll();

        SetFriendData(friData);
        RefreshFriendContent();
        RefreshIcons();
    }

    protected override void OnRelease()
    {
        base.OnRelease();
        // Clears the current chat id that SetFriendData set.
        FriendModule.Instance.SetCurrentChatId(-1);
        Singleton<MessageController>.Instance.RemoveNotification("friend_chat", EventFriendChat);
        Singleton<MessageController>.Instance.RemoveNotification("friend_unread", EventUnRead);
    }
}
