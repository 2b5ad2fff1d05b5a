/// <summary>
/// 桌面平台：支付、版本号与退出
/// </summary>
public partial class WindowsDevice
{
    /// <summary>
    /// 支付：桌面平台没有支付渠道，不发放任何东西（视为未支付）
    /// </summary>
    public void Pay(string json)
    {
    }

    /// <summary>
    /// The json argument is not read; this method and GetVersionCode both return
    /// Game.Instance.version, so the version name and code are always the same text.
    /// </summary>
    public string GetVersionName(string json)
    {
        return Game.Instance.version;
    }

    public string GetVersionCode(string json)
    {
        return Game.Instance.version;
    }

    public void Exit(string json)
    {
        Game.Instance.GameQuit();
    }
}
