/*
 * When a match is found, builds one BattlePlayerData per roles entry, closes the waiting UI,
 * initialises GameModule battle data with the room ID from rd, and opens the ready UI with the
 * match type.
 */
using SocketIO;
using System.Collections.Generic;

public class Handle_MatchSuccess : MessageHandleBase
{
    public override void HandleMessage(SocketIOEvent callback)
    {
        var data = callback.data;
        // roomID stays -1 and type stays 0 when their fields are missing, and both are passed on
        // unchanged.
        int roomID = -1;
        if (data.HasField("rd"))
        {
            data.GetField(ref roomID, "rd");
        }
        int type = 0;
        if (data.HasField("type"))
        {
            data.GetField(ref type, "type");
        }
        List<BattlePlayerData> playerList = new List<BattlePlayerData>();
        if (data.HasField("roles"))
        {
            var roleInfoList = data.GetField("roles");
            for (int i = 0; i < roleInfoList.Count; i++)
            {
                playerList.Add(new BattlePlayerData(roleInfoList[i]));
            }
        }
        UIManager.Instance.CloseMutexUI(EnumUIType.theMatchWaitUI);
        var gameModule = ModuleManager.Instance.GetModule<GameModule>();
        gameModule.InitBattleData(roomID, playerList, true);
        UIManager.Instance.OpenMutexUI(false, EnumUIType.theGameReadyUI, type);
    }
}
