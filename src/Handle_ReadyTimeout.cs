/*
 * Passes the rd timer to GameModule when present, then always broadcasts the CancelMatch and
 * game_cancel_compete notifications, whether or not rd was sent.
 */
using SocketIO;
/// <summary>
/// 准备超时(废弃)
/// </summary>
public class Handle_ReadyTimeout : MessageHandleBase
{
    public override void HandleMessage(SocketIOEvent callback)
    {
        JSONObject res = callback.data;
        int readyTimer = -1;
        if (res.HasField("rd"))
        {
            res.GetField(ref readyTimer, "rd");
            ModuleManager.Instance.GetModule<GameModule>().GameReadyTimeout(readyTimer);
        }

        Singleton<MessageController>.Instance.SendNotification("CancelMatch", this);
        Singleton<MessageController>.Instance.SendNotification("game_cancel_compete", this);
    }
}
