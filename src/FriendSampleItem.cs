/*
 * A grid cell that shows a friend's icon when given FriendData and an add marker for any other
 * data. Clicking it opens a chat with that friend, or otherwise centres the main UI on its friend
 * panel.
 */
using UnityEngine;

public class FriendSampleItem: ListItemBase
{
    public UITexture Icon;
    public GameObject ObjAdd;
    public GameObject ObjEvent;

    public override void SetItemCellData(object data, Component manager)
    {
        base.SetItemCellData(data, manager);
        FriendData val = data as FriendData;
        if (val != null)
        {
            NGUITools.SetActive(ObjAdd, false);
            NGUITools.SetActive(Icon.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(ObjAdd, true);
            NGUITools.SetActive(Icon.gameObject, false);
        }
        // The cell's data is passed as the handler argument and comes back as param1 in
        // ObjEvent_Click.
        UIExtraManager.SetButtonEventHandler(ObjEvent.gameObject, EnumButtonEvent.OnClick, ObjEvent_Click, data);
    }

    void ObjEvent_Click(ButtonScript obj, object args, object param1, object param2)
    {
        // Null or non-FriendData data leads to the main-panel branch.
        FriendData val = param1 as FriendData;
        if (val != null)
        {
            FriendModule.Instance.OpenChatUI(val);
        }
        else {
            MainUI mUI = UIManager.Instance.GetUI<MainUI>(EnumUIType.theMainUI);
            if (mUI != null)
            {
                mUI.CenterPanel(EnumMainDragPanelType.Panel_Friend);
            }
        }
    }
}
