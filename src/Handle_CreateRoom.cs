/// <summary> 房间创建接收。
/// </summary>
using UnityEngine;

public class Handle_CreateRoom : MessageHandleBase
{

    public Handle_CreateRoom()
    {

    }

    public override void HandleMessage(SocketIO.SocketIOEvent callback)
    {

        JSONObject jsonData = callback.data;

        // Only isUp 1 counts as success; any other value goes to the error log branch.
        int isUp = Utilities.TryReadJsonInt("isUp", jsonData);

        if (isUp == 1)
        {
            // With isUp 1 but no roomData field, nothing happens and nothing is logged.
            if (jsonData.HasField("roomData"))
            {
                JSONObject roomDataJson = jsonData.GetField("roomData");

                RoomModule roomModule = ModuleManager.Instance.GetModule<RoomModule>();
                // CreateRoomBack receives only the roomData sub-object, not the whole payload.
                RoomModule.Instance.CreateRoomBack(roomDataJson);
            }
        }
        else
        {
            GameDebug.LogError("Handle_CreateRoom isUp = 0");
        }
    }

}
