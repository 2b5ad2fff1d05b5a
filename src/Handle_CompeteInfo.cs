/*
 * Copies role info from the payload into PlayerModule, then notifies game_conpete_info listeners
 * so they refresh.
 */
using SocketIO;

public class Handle_CompeteInfo : MessageHandleBase
{
    public override void HandleMessage(SocketIOEvent callback)
    {
        var data = callback.data;
        PlayerModule.Instance.UpdateRoleInfo(data);
        Singleton<MessageController>.Instance.SendNotification("game_conpete_info", this, null);
    }
}
