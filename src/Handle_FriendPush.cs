/// <summary>
/// Forwards friend push payloads unchanged to FriendModule.ProcessMsgFriendPush, which is kept
/// apart from the ProcessMsgFriend path used by Handle_Friend.
/// </summary>
public class Handle_FriendPush : MessageHandleBase
{
    public Handle_FriendPush()
    {

    }

    public override void HandleMessage(SocketIO.SocketIOEvent callback)
    {
        JSONObject jsonData = callback.data;
        FriendModule friendModule = ModuleManager.Instance.GetModule<FriendModule>();

        friendModule.ProcessMsgFriendPush(jsonData);

        return;
    }


}
