/*
 * Completes a logout when the server reports isUp 1: it stops the heartbeat, closes the socket and
 * switches to the login scene, with EnterLoginScene as the callback that calls
 * DeviceUtility.SwitchAccount. Any other isUp value leaves the session as it is.
 */
using UnityEngine;

/************************************************************************/
/* 退出登陆接受消息                                                     */
/************************************************************************/
public class Handle_QuitLogin : MessageHandleBase
{
    public Handle_QuitLogin()
    {
    }

    public override void HandleMessage(SocketIO.SocketIOEvent callback)
    {
        JSONObject jsonData = callback.data;

        int isUp = Utilities.TryReadJsonInt("isUp", jsonData);

        // 退出成功.
        if (isUp == 1)
        {
            Game.Instance.StopHeartbeat();
            Singleton<GameNet>.Instance.Close();
            SceneLogicManager.Instance.ChangeScene((int)EnumSceneID.LoginScene, true, true, EnterLoginScene);
        }
    }

    /// <summary>
    /// Scene-change callback; it ignores obj and passes an empty string to SwitchAccount.
    /// </summary>
    private void EnterLoginScene(object obj)
    {
        // 退出登录接口
        DeviceUtility.Instance.SwitchAccount(string.Empty);
    }
}
