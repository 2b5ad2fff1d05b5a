/// <summary>
/// Handles a registration reply: it stores only account info, not role info, then initialises voice
/// in real-time mode and opens the login UI as a mutex UI.
/// </summary>
public class Handle_Register : MessageHandleBase
{
    public Handle_Register()
    {
    }

    public override void HandleMessage(SocketIO.SocketIOEvent callback)
    {
        PlayerModule module = ModuleManager.Instance.GetModule<PlayerModule>();

        // 账号信息.
        module.UpdateAccountInfo(callback.data);
        ModuleManager.Instance.GetModule<VoiceModule>().Init();
        ModuleManager.Instance.GetModule<VoiceModule>().SetMode(gcloud_voice.GCloudVoiceMode.RealTime);
        UIManager.Instance.OpenMutexUI(true, EnumUIType.theLoginUI);
    }
}
