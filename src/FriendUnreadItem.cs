/*
 * A row for an unread friend entry with agree and refuse buttons; refuse sends a Delete action for
 * the shown role when FriData is set.
 */
using UnityEngine;

public class FriendUnreadItem : FriendGridItemInfo
{
    public UIButton BtnAgree;
    public UIButton BtnRefuse;

    /// <summary>
    /// base.RegistEvent is not called here, so only these two button handlers are registered by
    /// this override.
    /// </summary>
    protected override void RegistEvent()
    {
        UIExtraManager.SetButtonEventHandler(BtnAgree.gameObject, EnumButtonEvent.OnClick, BtnAgree_Click);
        UIExtraManager.SetButtonEventHandler(BtnRefuse.gameObject, EnumButtonEvent.OnClick, BtnRefuse_Click);
    }

    void BtnAgree_Click(ButtonScript obj, object args, object param1, object param2)
    {
        
    }


    void BtnRefuse_Click(ButtonScript obj, object args, object param1, object param2)
    {
        FriendModule fm = ModuleManager.Instance.GetModule<FriendModule>();
        if (FriData != null)
        {
            fm.SendMsgADS(FriendModule.ActionId.Delete, FriData.RoleID);
        }
    }
}
