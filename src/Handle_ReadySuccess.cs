/*
 * Shows a three-second countdown tip when the server reports a positive readyTime. For readyTime=5
 * the tip names 5 seconds; a value of 0 or an absent field shows nothing.
 */
using SocketIO;

public class Handle_ReadySuccess : MessageHandleBase
{
    public override void HandleMessage(SocketIOEvent callback)
    {
        int roomID = 0;
        if (callback.data.HasField("roomID"))
        {
            callback.data.GetField(ref roomID, "roomID");
        }
        int readyTime = 0;
        if (callback.data.HasField("readyTime"))
        {
            callback.data.GetField(ref readyTime, "readyTime");
        }
        if (readyTime > 0)
        {
            UIPanelManager.Instance.OpenMessageTips(string.Format("游戏将在{0}秒之后开启...", readyTime), 3f);
        }
    }
}
