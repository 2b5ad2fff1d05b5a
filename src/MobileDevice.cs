/*
 * Android implementation of IDevice. The constructor fetches the current activity through
 * UnityPlayer. Logout, pay, exit and the version queries call Java methods of the same name on
 * that activity, passing the JSON string. Login and sharing go to the share manager singleton.
 * Account switching is handled in-game, and the server address is a fixed string.
 */
using UnityEngine;

public class MobileDevice : IDevice
{
    private AndroidJavaClass unityPlayer;

    private AndroidJavaObject activity;

    public MobileDevice()
    {
        // AndroidJavaClass only works in an Android player, so the constructor must run there.
        unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
    }

    public string GetServerAddress(string json)
    {
        // The argument is ignored, and every call returns the same websocket address.
        return "ws://203.0.113.10:9092/socket.io/?EIO=4&transport=websocket";
    }

    /// <summary>
    /// 登录
    /// </summary>
    public void Login(string json)
    {
        // Logs in only when the share manager accepts the JSON as a share login. Otherwise the
        // call does nothing.
        if (Singleton<ShareSDKManager>.Instance.IsShareLogin(json))
        {
            Singleton<ShareSDKManager>.Instance.Login(json);
        }

    }

    public void Init()
    {
    }

    /// <summary>
    /// 切换账号
    /// </summary>
    public void SwitchAccount(string json)
    {
        // The stored user name and password are deleted before the register UI opens, so that
        // screen starts without the previous account's credentials.
        Singleton<SettingManager>.Instance.DelValue(EnumSettingType.UserName);
        Singleton<SettingManager>.Instance.DelValue(EnumSettingType.Password);
        UIManager.Instance.OpenMutexUI(true, EnumUIType.theRegisterUI);
    }

    /// <summary>
    /// 登出
    /// </summary>
    public void Logout(string json)
    {
        activity.Call("logout", json);
    }

    /// <summary>
    /// 支付
    /// </summary>
    public void Pay(string json)
    {
        activity.Call("pay", json);
    }

    public string GetVersionName(string json)
    {
        // Returns whatever string the Java method returns.
        return activity.Call<string>("getVersionName", json);
    }

    public string GetVersionCode(string json)
    {
        return activity.Call<string>("getVersionCode", json);
    }

    /// <summary>
    /// 退出
    /// </summary>
    public void Exit(string json)
    {
        activity.Call("exit", json);
    }

    /// <summary>
    /// 分享
    /// </summary>
    public void ShareGame(ShareObject shareObject)
    {
        Singleton<ShareSDKManager>.Instance.ShareGame(shareObject);
    }
}
