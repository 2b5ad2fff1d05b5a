/// <summary>
/// Forwards the game history payload whole to GameRecordModule.ProcessMsgRecord; this handler reads
/// no field and checks nothing.
/// </summary>
public class Handle_GameHistory : MessageHandleBase
{
    public Handle_GameHistory()
    {

    }

    public override void HandleMessage(SocketIO.SocketIOEvent callback)
    {
        JSONObject jsonData = callback.data;
        GameRecordModule module = ModuleManager.Instance.GetModule<GameRecordModule>();

        module.ProcessMsgRecord(jsonData);

        return;
    }
}
