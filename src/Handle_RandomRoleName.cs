/// <summary>
/// When isUp is 1, reads roleNumber and sends it as the payload of the game_random_name
/// notification; any other isUp value sends nothing.
/// </summary>
public class Handle_RandomRoleName : MessageHandleBase
{
    public Handle_RandomRoleName()
    {

    }

    public override void HandleMessage(SocketIO.SocketIOEvent callback)
    {
        JSONObject jsonData = callback.data;

        int isUp = Utilities.TryReadJsonInt("isUp", jsonData);
        if (isUp == 1)
        {
            int roleNumber = Utilities.TryReadJsonInt("roleNumber", jsonData);

            Singleton<MessageController>.Instance.SendNotification("game_random_name", this, roleNumber);
        }
    }
}
