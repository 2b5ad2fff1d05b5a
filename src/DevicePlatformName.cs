/// <summary>
/// 第三方登录平台，值为 ShareSDK 的 PlatformType
/// </summary>
public enum DevicePlatformName
{
    WECHAT = 22,
    QQ = 24
}
