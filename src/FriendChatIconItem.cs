/*
 * Friend icon cell for the chat friend list: on top of FriendGridItem's setup it hides its
 * selection and pending markers and routes icon clicks to the owning FriendChatUI.
 */
using UnityEngine;

public class FriendChatIconItem : FriendGridItem
{
    public GameObject EventItem;
    public GameObject ObjSelect;
    public GameObject ObjPending;

    public override void SetItemCellData(object data, Component manager)
    {
        base.SetItemCellData(data, manager);
        // The cell's data and manager travel with the click as param1 and param2.
        UIExtraManager.SetButtonEventHandler(TexIcon.gameObject, EnumButtonEvent.OnClick, TexIcone_Click, data, manager);
        Utilities.SetActive(ObjSelect, false);
        Utilities.SetActive(ObjPending, false);
    }

    private void TexIcone_Click(ButtonScript obj, object args, object param1, object param2)
    {
        FriendChatUI ui = param2 as FriendChatUI;
        FriendData data = param1 as FriendData;
        ui.SelectIconItem(data);
    }
}
