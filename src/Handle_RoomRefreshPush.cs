/*
 * Passes refresh pushes whole to RoomModule.UpdateRoomDataPush, which is separate from the
 * UpdateRoomData path used by Handle_RoomAction.
 */
using UnityEngine;

public class Handle_RoomRefreshPush : MessageHandleBase
{

    public Handle_RoomRefreshPush()
    {

    }

    public override void HandleMessage(SocketIO.SocketIOEvent callback)
    {
        JSONObject jsonData = callback.data;

        RoomModule.Instance.UpdateRoomDataPush(jsonData);
    }
}
