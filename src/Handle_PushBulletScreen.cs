/// <summary> 推送弹幕
/// </summary>
public class Handle_PushBulletScreen : MessageHandleBase
{
    public Handle_PushBulletScreen()
    {

    }

    public override void HandleMessage(SocketIO.SocketIOEvent callback)
    {
        JSONObject jsonData = callback.data;

        // Pushed bullet-screen payloads go to ProcessMsgPush, while Handle_SendBulletScreen uses
        // ProcessMsgSend on the same module.
        ModuleManager.Instance.GetModule<BulletScreenModule>().ProcessMsgPush(jsonData);

        return;
    }
}
