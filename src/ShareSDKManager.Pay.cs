/// <summary>
/// ShareSDK只负责登录与分享，其余IDevice接口不做处理或交给DeviceUtility
/// </summary>
public partial class ShareSDKManager
{
    /// <summary>
    /// 支付：ShareSDK没有支付，不发放任何东西（视为未支付）
    /// </summary>
    public void Pay(string json)
    {
    }

    /// <summary>
    /// The server address and both version queries are forwarded unchanged to the matching
    /// DeviceUtility methods.
    /// </summary>
    public string GetServerAddress(string json)
    {
        return DeviceUtility.Instance.GetServerAddress(json);
    }

    public string GetVersionName(string json)
    {
        return DeviceUtility.Instance.GetVersionName(json);
    }

    public string GetVersionCode(string json)
    {
        return DeviceUtility.Instance.GetVersionCode(json);
    }

    /// <summary>
    /// Exit ignores its argument and does nothing here.
    /// </summary>
    public void Exit(string json)
    {
    }
}
