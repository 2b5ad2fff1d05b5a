/*
 * Wires the two platform login buttons in Awake. Each click passes its DevicePlatformName value to
 * DeviceUtility.Instance.Login as the enum's integer written in decimal text.
 */
using UnityEngine;

public class AccountPlatform : MonoBehaviour
{
    public UIButton BtnLoginQQ;
    public UIButton BtnLoginWeChat;

    void Awake()
    {
        // Both button fields must be assigned before Awake runs. The two trailing nulls leave
        // param1 and param2 empty in the handlers.
        UIExtraManager.SetButtonEventHandler(BtnLoginQQ.gameObject, EnumButtonEvent.OnClick, BtnLoginQQ_Click, null, null);
        UIExtraManager.SetButtonEventHandler(BtnLoginWeChat.gameObject, EnumButtonEvent.OnClick, BtnLoginWX_Click, null, null);
    }

    void BtnLoginQQ_Click(ButtonScript obj, object args, object param1, object param2)
    {
        int platformId = (int)DevicePlatformName.QQ;
        DeviceUtility.Instance.Login(platformId.ToString());
    }

    void BtnLoginWX_Click(ButtonScript obj, object args, object param1, object param2)
    {
        int platformId = (int)DevicePlatformName.WECHAT;
        DeviceUtility.Instance.Login(platformId.ToString());
    }
}
