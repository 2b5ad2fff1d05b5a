/************************************************************************/
/* 道具使用的权限验证                                                    */
/************************************************************************/
public class Handle_Action : MessageHandleBase
{
    public Handle_Action()
    {
    }

    public override void HandleMessage(SocketIO.SocketIOEvent callback)
    {
        // 确认功能使用权限返回
        JSONObject jsonData = callback.data;

        InteractActionModule module = ModuleManager.Instance.GetModule<InteractActionModule>();
        // The payload goes unchanged to InteractActionModule.ProcessMsgAction; this handler reads
        // and checks no field, so any change to how the reply is read belongs in that module.
        module.ProcessMsgAction(jsonData);
    }

}
