/// <summary>
/// Passes the platform login reply unchanged to ShareSDKManager.ProcessLoginPlatform; no field is
/// read here.
/// </summary>
public class Handle_LoginPlatform : MessageHandleBase
{
    public Handle_LoginPlatform()
    {
    }

    public override void HandleMessage(SocketIO.SocketIOEvent callback)
    {
        JSONObject jsonData = callback.data;

        Singleton<ShareSDKManager>.Instance.ProcessLoginPlatform(jsonData);
    }
}
