/// <summary> 统一的服务端错误
/// </summary>
public class Handle_Error : MessageHandleBase
{
    public Handle_Error()
    {
    }

    public override void HandleMessage(SocketIO.SocketIOEvent callback)
    {
        int errorCode = 0;
        string errorMessage = string.Empty;
        if (callback.data.HasField("code"))
        {
            callback.data.GetField(ref errorCode, "code");
        }

        if (callback.data.HasField("msg"))
        {
            callback.data.GetField(ref errorMessage, "msg");
        }

        // A code of 0, which is also the value when code is missing, skips every special case and
        // goes straight to showing msg.
        if (errorCode != 0)
        {
            // 账号不存在为4044错误
            if (errorCode == 4044)
            {
                GameLog.LogCtrl.Debug("errorCode == 4044");
                // Code 4044 becomes a ForceLogin notification and returns before the generic tip
                // or the error log.
                Singleton<MessageController>.Instance.SendNotification("ForceLogin", this, null);
                return;
            }
            else if (errorCode == 1008 || errorCode == 1108)
            {
                // 没有权限为1008错误
                GameLog.LogCtrl.Debug("errorCode == 1008 || errorCode == 1108");
                // For 1008 or 1108 the heartbeat stops before the switch to the login scene, and
                // EnterLoginScene is passed as the scene-change callback.
                Game.Instance.StopHeartbeat();
                SceneLogicManager.Instance.ChangeScene((int)EnumSceneID.LoginScene, true, true, EnterLoginScene);
                return;
            }
            else
            {
                // 改为错误提示表
                LanguagePrototype item = PrototypeManager.Instance.GetPrototype<LanguagePrototype>(errorCode);

                // When the code has a LanguagePrototype entry, its text is shown in place of msg;
                // with no entry, such as an unlisted code, control falls through to show msg and
                // log both values.
                if (item != null)
                {
                    UIPanelManager.Instance.OpenMessageTips(item.strContent, 3);
                    return;
                }
            }
        }

        UIPanelManager.Instance.OpenMessageTips(errorMessage, 3);
        UnityEngine.Debug.LogError(string.Format("错误代码：{0} 错误描述：{1}", errorCode, errorMessage));
    }

    private void EnterLoginScene(object data = null)
    {
        UIManager.Instance.OpenMutexUI(true, EnumUIType.theRegisterUI);
    }

}
