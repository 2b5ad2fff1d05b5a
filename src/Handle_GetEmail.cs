/// <summary> 第一次获取邮件
/// </summary>
public class Handle_GetEmail : MessageHandleBase
{
    public Handle_GetEmail()
    {

    }

    public override void HandleMessage(SocketIO.SocketIOEvent callback)
    {
        JSONObject jsonData = callback.data;

        // The first mail fetch goes to ProcessMsgEmailGet, which is kept separate from the
        // ProcessMsgEmailPush path used by Handle_PushEmail.
        ModuleManager.Instance.GetModule<EmailModule>().ProcessMsgEmailGet(jsonData);

        return;
    }
}
