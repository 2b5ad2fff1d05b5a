public partial class WindowsDevice : IDevice
{

    /// <summary>
    /// Ignores json and returns a fixed WebSocket address.
    /// </summary>
    public string GetServerAddress(string json)
    {
        return "ws://203.0.113.10:9092/socket.io/?EIO=4&transport=websocket";
    }

    public void Init()
    {
    }

    /// <summary>
    /// IsShareLogin returns true for every string, so each call goes on to ShareSDKManager.Login
    /// with the same json.
    /// </summary>
    public void Login(string json)
    {
        if (Singleton<ShareSDKManager>.Instance.IsShareLogin(json))
        {
            Singleton<ShareSDKManager>.Instance.Login(json);
        }
    }

    public void Logout(string json)
    {
    }

    /// <summary>
    /// Loads the saved account, turns auto-login off and opens the register UI with that account.
    /// </summary>
    public void SwitchAccount(string json)
    {

        AccountSp accountSp = new AccountSp();
        accountSp.LoadAccountInfo();
        accountSp.IsAutoLogin = false;
        UIManager.Instance.OpenMutexUI(true, EnumUIType.theRegisterUI, accountSp);
    }


    public void ShareGame(ShareObject shareObject)
    {
    }
}
