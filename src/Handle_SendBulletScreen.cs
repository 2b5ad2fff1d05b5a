/*
 * Forwards the reply to a bullet-screen send unchanged to BulletScreenModule.ProcessMsgSend;
 * pushed bullet screens go through ProcessMsgPush in Handle_PushBulletScreen instead.
 */
using UnityEngine;

/************************************************************************/
/* 发送弹幕
/************************************************************************/
public class Handle_SendBulletScreen : MessageHandleBase
{
    public Handle_SendBulletScreen()
    {

    }

    public override void HandleMessage(SocketIO.SocketIOEvent callback)
    {
        JSONObject jsonData = callback.data;

        ModuleManager.Instance.GetModule<BulletScreenModule>().ProcessMsgSend(jsonData);

        return;
    }

}
