/*
 * Lazily creates one shared instance that picks an IDevice implementation when it is built, mobile
 * on Android and iPhone and Windows otherwise, and forwards each interface call to it unchanged.
 * The chosen implementation sits in a static field that only the private constructor fills, so it
 * exists once Instance has been read for the first time. Init does nothing and is not forwarded.
 */
using UnityEngine;

/// <summary>
/// Device工具类 单例
/// </summary>
public class DeviceUtility : IDevice
{
    private static IDevice device;

    /// <summary>
    /// 构造
    /// </summary>
    private DeviceUtility()
    {
        // The platform is checked only once, because the constructor runs only when instance is
        // still null.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            device = new MobileDevice();
        }
        else
        {
            device = new WindowsDevice();
        }
    }


    /// <summary>
    /// 单例实例
    /// </summary>
    private static DeviceUtility instance;
    public static DeviceUtility Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new DeviceUtility();
            }
            return instance;
        }
    }

    /**************** IDevice接口 ***************/
    public void Init()
    {
    }

    public void Login(string json)
    {
        device.Login(json);
    }

    public void Logout(string json)
    {
        device.Logout(json);
    }

    public void SwitchAccount(string json)
    {
        device.SwitchAccount(json);
    }

    public void Pay(string json)
    {
        device.Pay(json);
    }

    /// <summary>
    /// The json argument may be left out; null is then passed straight to the chosen device.
    /// </summary>
    public string GetServerAddress(string json = null)
    {
        return device.GetServerAddress(json);
    }

    public string GetVersionName(string json)
    {
        return device.GetVersionName(json);
    }

    public string GetVersionCode(string json)
    {
        return device.GetVersionCode(json);
    }

    public void Exit(string json)
    {
        device.Exit(json);
    }

    /// <summary>
    /// Unlike the other calls, sharing passes a ShareObject rather than a JSON string.
    /// </summary>
    public void ShareGame(ShareObject shareObject)
    {
        device.ShareGame(shareObject);
    }
}
