/*
 * A search result row that keeps the base handlers and adds two buttons. The add button sends an
 * Additon request for the shown role and then closes the search UI, while refuse only closes it.
 */
using UnityEngine;

public class FriendSearchItem : FriendGridItemInfo
{
    public UIButton BtnAddition;
    public UIButton BtnRefuse;

    protected override void RegistEvent()
    {
        base.RegistEvent();
        UIExtraManager.SetButtonEventHandler(BtnAddition.gameObject, EnumButtonEvent.OnClick, BtnAddition_Click);
        UIExtraManager.SetButtonEventHandler(BtnRefuse.gameObject, EnumButtonEvent.OnClick, BtnRefuse_Click);
    }

    void BtnRefuse_Click(ButtonScript obj, object args, object param1, object param2)
    {
        UIManager.Instance.CloseMutexUI(new EnumUIType[] { EnumUIType.theFriendSearchUI });
    }

    void BtnAddition_Click(ButtonScript obj, object args, object param1, object param2)
    {
        FriendModule fm = ModuleManager.Instance.GetModule<FriendModule>();
        // With no FriData no request is sent, but the search UI is still closed.
        if (FriData != null)
        {
            fm.SendMsgADS(FriendModule.ActionId.Additon, FriData.RoleID);
        }
        UIManager.Instance.CloseMutexUI(new EnumUIType[] { EnumUIType.theFriendSearchUI });
    }
}
