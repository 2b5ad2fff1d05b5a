/*
 * Mail window that lists EmailData entries as EmailItem rows in a scrolling grid. OnLoad sets up
 * the message block, the buttons, the "game_email_event" subscription and the row prefab;
 * OnLoadData asks EmailModule for all mail, and each later mail event rebuilds the list from
 * _em.GetAllEmail(). Delete sends a delete-all request, while OK and the block both close the
 * window.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EmailUI : BaseUI
{
    public UIButton BtnOK;
    public UIButton BtnDelete;
    public UIGrid Grid;
    public UIScrollView View;
    public GameObject ObjEmpty;

    private EmailModule _em;
    private GameObject _prefab;
    private List<EmailItem> _listItems = new List<EmailItem>();
    private int _idx = 1;

    public override EnumUIType GetUIType()
    {
        return EnumUIType.theEmailUI;
    }

    override protected void OnLoad()
    {
        base.OnLoad();
        UIExtraManager.SetUIToMessageBlock(base.gameObject, EventCloseThis,true, true ,0.8f);
        UIManager.Instance.Set2Top(base.gameObject);
        UIManager.Instance.Set2Top(View.gameObject);
        UIExtraManager.SetButtonEventHandler(BtnOK.gameObject, EnumButtonEvent.OnClick, BtnOK_Click);
        UIExtraManager.SetButtonEventHandler(BtnDelete.gameObject, EnumButtonEvent.OnClick, BtnDelete_Click);

        Singleton<MessageController>.Instance.AddNotification("game_email_event", EventEmail);
        _prefab = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/Email_Item") as GameObject;
    }

    override protected void OnLoadData()
    {
        base.OnLoadData();
        _em = ModuleManager.Instance.GetModule<EmailModule>();
        _em.SendMsgGetAll();
    }

    private void EventEmail(Notification notify)
    {
        EnumEmailAction tp = (EnumEmailAction)notify.Content;
        // Any mail action rebuilds the whole list, whatever its type.
        InitialEmailMap();
    }

    private void InitialEmailMap()
    {
        // EventSetData increments before use, so the first row gets 2, an even index, and shows
        // its background.
        _idx = 1;
        List<EmailData> datalist = _em.GetAllEmail();
        Utilities.SetActive(ObjEmpty, datalist.Count == 0);
        // Rows come from EventGetItem as prefab children of the grid and are filled by
        // EventSetData.
        Utilities.SetListData(_listItems, datalist, EventGetItem, EventSetData);
        Grid.Reposition();
        View.ResetPosition();
        // Dragging is turned off when the list fits, taken as fewer than six mails.
        View.disableDragIfFits = datalist.Count < 6;
    }

    private void EventSetData(EmailItem arg1, EmailData arg2)
    {
        _idx++;
        arg1.SetItemData(arg2, _idx);
    }

    private EmailItem EventGetItem()
    {
        GameObject go = NGUITools.AddChild(Grid.gameObject, _prefab);
        return go.GetComponent<EmailItem>();
    }

    private void EventCloseThis(GameObject go)
    {
        UIManager.Instance.CloseMutexUI(GetUIType());
    }

    private void BtnOK_Click(ButtonScript obj, object args, object param1, object param2)
    {
        UIManager.Instance.CloseMutexUI(GetUIType());
    }

    private void BtnDelete_Click(ButtonScript obj, object args, object param1, object param2)
    {
        _em.SendMsgDeleteAll();
    }

    protected override void OnRelease()
    {
        Singleton<MessageController>.Instance.RemoveNotification("game_email_event", EventEmail);
        base.OnRelease();
    }
}
