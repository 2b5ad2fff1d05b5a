/*
 * On a login reply, stores account info and then role info from the same payload in PlayerModule,
 * initialises voice before setting real-time mode, and opens the login UI as a mutex UI.
 */
using UnityEngine;

/// <summary> 用户登录
/// </summary>
public class Handle_Login : MessageHandleBase
{

    public Handle_Login()
    {
    }

    public override void HandleMessage(SocketIO.SocketIOEvent callback)
    {
        PlayerModule module = ModuleManager.Instance.GetModule<PlayerModule>();

        // 账号信息
        module.UpdateAccountInfo(callback.data);

        // 角色信息
        module.UpdateRoleInfo(callback.data);

        ModuleManager.Instance.GetModule<VoiceModule>().Init();
        ModuleManager.Instance.GetModule<VoiceModule>().SetMode(gcloud_voice.GCloudVoiceMode.RealTime);
        // 登入游戏.
         UIManager.Instance.OpenMutexUI(true, EnumUIType.theLoginUI);
    }
}
