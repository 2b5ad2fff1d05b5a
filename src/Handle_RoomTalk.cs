/*
 * Passes room talk payloads unchanged to RoomModule.UpdateRoomTalk through its static Instance; no
 * field is read here.
 */
using UnityEngine;

public class Handle_RoomTalk : MessageHandleBase
{

    public Handle_RoomTalk()
    {

    }

    public override void HandleMessage(SocketIO.SocketIOEvent callback)
    {
        JSONObject jsonData = callback.data;
        RoomModule.Instance.UpdateRoomTalk(jsonData);
    }

}
