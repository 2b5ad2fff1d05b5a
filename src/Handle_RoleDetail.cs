/// <summary>
/// Forwards role detail replies unchanged to RoleDetailModule.ProcessMsgRoleDetail; Handle_RoleInfo
/// uses ProcessMsgRoleInfo on the same module.
/// </summary>
public class Handle_RoleDetail : MessageHandleBase
{
    public Handle_RoleDetail()
    {

    }

    public override void HandleMessage(SocketIO.SocketIOEvent callback)
    {
        JSONObject jsonData = callback.data;
        RoleDetailModule module = ModuleManager.Instance.GetModule<RoleDetailModule>();

        module.ProcessMsgRoleDetail(jsonData);

        return;
    }


}
