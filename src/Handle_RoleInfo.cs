/// <summary>
/// Forwards role info replies unchanged to RoleDetailModule.ProcessMsgRoleInfo, the same module
/// that Handle_RoleDetail feeds through ProcessMsgRoleDetail.
/// </summary>
public class Handle_RoleInfo : MessageHandleBase
{
    public Handle_RoleInfo()
    {

    }

    public override void HandleMessage(SocketIO.SocketIOEvent callback)
    {
        JSONObject jsonData = callback.data;
        RoleDetailModule module = ModuleManager.Instance.GetModule<RoleDetailModule>();

        module.ProcessMsgRoleInfo(jsonData);

        return;
    }


}
