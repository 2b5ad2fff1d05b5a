/// <summary>
/// When the payload contains roleGame, the whole payload, not only roleGame, goes to
/// PlayerModule.UpdateRoleInfo, and game_result_role_info is sent after that update; otherwise
/// nothing happens.
/// </summary>
public class Handle_GameResultRoleInfo : MessageHandleBase
{
    public Handle_GameResultRoleInfo()
    {

    }

    public override void HandleMessage(SocketIO.SocketIOEvent callback)
    {
        JSONObject jsonData = callback.data;

        if (jsonData.HasField("roleGame"))
        {
            JSONObject roleGame = jsonData.GetField("roleGame");
            PlayerModule.Instance.UpdateRoleInfo(jsonData);
            Singleton<MessageController>.Instance.SendNotification("game_result_role_info", this, null);
        }
    }


}
