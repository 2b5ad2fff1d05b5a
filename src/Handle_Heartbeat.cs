/*
 * Handles a heartbeat reply by resetting Game's disconnectMessageBoxNum and heartbeatCount to
 * zero. If disconnectMessageBoxNum was above zero while a room UI exists, it first asks the server
 * for room info again.
 */
using UnityEngine;
using GameLog;
/// <summary>
/// 接受心跳消息
/// </summary>
public class Handle_Heartbeat : MessageHandleBase
{
    public Handle_Heartbeat()
    {}

    public override void HandleMessage(SocketIO.SocketIOEvent callback)
    {
        if (Game.Instance.disconnectMessageBoxNum > 0)
        {
            RoomUI roomUI = UIManager.Instance.GetUI<RoomUI>(EnumUIType.theRoomUI);
            if (roomUI != null)
            {
                Singleton<GameNet>.Instance.Send(MessageID.GetRoomInfo);
            }
        }

        Game.Instance.disconnectMessageBoxNum = 0;
        Game.Instance.heartbeatCount = 0;
        LogCtrl.Debug("HeartbeatBack");
    }
}
