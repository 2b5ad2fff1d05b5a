/*
 * Forwards pushed mail payloads unchanged to EmailModule.ProcessMsgEmailPush; the first fetch goes
 * through ProcessMsgEmailGet in Handle_GetEmail instead.
 */
using UnityEngine;

/// <summary> 推送邮件
/// </summary>
public class Handle_PushEmail : MessageHandleBase
{
    public Handle_PushEmail()
    {

    }

    public override void HandleMessage(SocketIO.SocketIOEvent callback)
    {
        JSONObject jsonData = callback.data;

        ModuleManager.Instance.GetModule<EmailModule>().ProcessMsgEmailPush(jsonData);

        return;
    }
}
