/*
 * Handles the server's push about a login taking over an account, checking only whether an isUp
 * field is present and not its value. With no isUp field, this device has been pushed out: the
 * heartbeat stops, a two-button box is shown and the connection closes, after which confirm goes
 * back to the login scene and cancel quits. With isUp present, account info and then role info are
 * stored, voice is set up in real-time mode and the game is entered.
 */
using UnityEngine;
using GameLog;
/// <summary>
/// 顶号返回消息
/// </summary>
public class Handle_ForceLogin : MessageHandleBase
{
    public Handle_ForceLogin()
    {
    }

    public override void HandleMessage(SocketIO.SocketIOEvent callback)
    {
        //  顶号操作:1-该玩家成功顶号以前的登录设备,0-非顶号
        if (!callback.data.HasField("isUp"))
        {
            Game.Instance.StopHeartbeat();
            UIPanelManager.Instance.OpenDoubleMessageBox("您已被登出游戏，点击退出",ConfireHandler,CancelHandler, true);
            Singleton<GameNet>.Instance.Close();
        }
        else
        {
            PlayerModule module = ModuleManager.Instance.GetModule<PlayerModule>();

            // 账号信息.
            module.UpdateAccountInfo(callback.data);

            // 角色信息
            module.UpdateRoleInfo(callback.data);

            ModuleManager.Instance.GetModule<VoiceModule>().Init();
            ModuleManager.Instance.GetModule<VoiceModule>().SetMode(gcloud_voice.GCloudVoiceMode.RealTime);
            GameModule gameModule = ModuleManager.Instance.GetModule<GameModule>();
            gameModule.EnterGame();
        }
    }

    void ConfireHandler(ButtonScript obj, object args, object param1 , object param2)
    {
        SceneLogicManager.Instance.ChangeScene((int)EnumSceneID.LoginScene, true, true, EnterLoginScene);
    }

    void CancelHandler(ButtonScript obj, object args, object param1, object param2)
    {
        Application.Quit();
    }

    void EnterLoginScene(object data = null)
    {
        UIManager.Instance.OpenMutexUI(true, EnumUIType.theRegisterUI);
    }
}
