/*
 * Passes the whole payload to RoomModule.UpdateRoomData through its static Instance; no field is
 * read here.
 */
using UnityEngine;

public class Handle_RoomAction : MessageHandleBase
{

    public Handle_RoomAction()
    {

    }

    public override void HandleMessage(SocketIO.SocketIOEvent callback)
    {
        JSONObject jsonData = callback.data;

        RoomModule.Instance.UpdateRoomData(jsonData);
    }

}
