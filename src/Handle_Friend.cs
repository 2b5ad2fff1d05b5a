/// <summary>
/// Passes every friend reply payload unchanged to FriendModule.ProcessMsgFriend; no field is read
/// or checked here.
/// </summary>
public class Handle_Friend : MessageHandleBase
{
    public Handle_Friend()
    {

    }

    public override void HandleMessage(SocketIO.SocketIOEvent callback)
    {
        JSONObject jsonData = callback.data;
        FriendModule friendModule = ModuleManager.Instance.GetModule<FriendModule>();

        friendModule.ProcessMsgFriend(jsonData);

        return;
    }


}
