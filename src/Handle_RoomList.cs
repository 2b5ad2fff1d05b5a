/// <summary> 房间列表
/// </summary>
public class Handle_RoomList : MessageHandleBase
{
    public Handle_RoomList()
    {

    }

    public override void HandleMessage(SocketIO.SocketIOEvent callback)
    {
        JSONObject jsonData = callback.data;
        int isUp = -1;
        // isUp starts at -1, so a missing field counts as failure, the same as 0 or any value
        // other than 1.
        if (jsonData.HasField("isUp"))
        {
            jsonData.GetField(ref isUp, "isUp");
        }

        if (isUp == 1)
        {
            if (jsonData.HasField("roomList"))
            {
                MatchGameType gamType = (MatchGameType)Utilities.TryReadJsonInt("type", jsonData); 
                JSONObject roomList = jsonData.GetField("roomList");              

                RoomModule roomModule = ModuleManager.Instance.GetModule<RoomModule>();
                // SpecialId is set from special before UpdateRoomList runs, and type is cast
                // straight to MatchGameType; with isUp 1 but no roomList, neither SpecialId nor
                // the list changes.
                roomModule.SpecialId = Utilities.TryReadJsonInt("special", jsonData);
                roomModule.UpdateRoomList(roomList, gamType);
            }
        }
        else
        {
            GameDebug.LogError("Handle_RoomList isUp = 0");
        }
    }

}
