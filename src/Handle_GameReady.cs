/*
 * Reports a player's ready signal to GameModule. It passes roleID from the payload, or -1 when the
 * field is absent.
 */
using SocketIO;

public class Handle_GameReady : MessageHandleBase
{
    public override void HandleMessage(SocketIOEvent callback)
    {
        int index = -1;
        if (callback.data.HasField("roleID"))
        {
            callback.data.GetField(ref index, "roleID");
        }
        var gameModule = ModuleManager.Instance.GetModule<GameModule>();

        gameModule.WhenPlayerReady(index);
    }
}
