/*
 * Finishes a match: it announces the winning camp, collects each identity's seat list from the
 * role01 to role06 fields, and works out the coin change and experience. It then writes identities
 * onto the player records and opens the battle result panel. Game data is cleared and the room
 * returns to Waiting only after those records are gathered, and only when GameModule exists. The
 * voice shutdown, game_over notification and base handler run in every case.
 */
using SocketIO;
using System.Collections.Generic;

/// <summary>
/// 结束
/// </summary>
public class Handle_GameOver : MessageHandleBase
{
    public override void HandleMessage(SocketIOEvent callback)
    {
        JSONObject res = callback.data;

        int roleResult = 0;//游戏结果
        if (res.GetField("result"))
        {
            res.GetField(ref roleResult, "result");
            // result 1 means the good camp won; every other value, including 0 from a missing
            // field, announces the wolf camp and plays its clip.
            ChatModule.SendMessageToRoom((int)EnumChatChannel.System,roleResult != 1 ? "狼人阵营胜利" : "好人阵营胜利");
            if (roleResult == 1)
            {
                AudioManager.Instance.PlayGameAudio(30020);
            }
            else
            {
                AudioManager.Instance.PlayGameAudio(30025);
            }
         }

        int gameTime = 0;//游戏时间
        if (res.GetField("time"))
        {
            res.GetField(ref gameTime, "time");
        }

        Dictionary<EnumPlayerIdentity, List<int>> dicPlayerResult = new Dictionary<EnumPlayerIdentity, List<int>>();

        // Each present roleNN field adds its own identity key once, so the dictionary never sees a
        // duplicate key; a missing field leaves that identity out of the result list.
        if (res.GetField("role01"))//平民玩家
        {

            List<int> playerIndex = new List<int>();
            dicPlayerResult.Add(EnumPlayerIdentity.Villager, playerIndex);
            JSONObject joRole01 = res.GetField("role01");
            for (int i = 0; i < joRole01.Count; i++)
            {
                // Seats arrive as JSON numbers and are truncated to int.
                playerIndex.Add((int)joRole01[i].n);
            }
        }

        if (res.GetField("role02"))//狼人玩家
        {
            List<int> playerIndex = new List<int>();
            dicPlayerResult.Add(EnumPlayerIdentity.Werewolf, playerIndex);
            JSONObject joRole02 = res.GetField("role02");
            for (int i = 0; i < joRole02.Count; i++)
            {
                playerIndex.Add((int)joRole02[i].n);
            }
        }

        if (res.GetField("role03"))//预言家玩家
        {
            List<int> playerIndex = new List<int>();
            dicPlayerResult.Add(EnumPlayerIdentity.Prophet, playerIndex);
            JSONObject joRole03 = res.GetField("role03");
            for (int i = 0; i < joRole03.Count; i++)
            {
                playerIndex.Add((int)joRole03[i].n);
            }
        }

        if (res.GetField("role04"))//女巫玩家
        {
            List<int> playerIndex = new List<int>();
            dicPlayerResult.Add(EnumPlayerIdentity.Witch, playerIndex);
            JSONObject joRole04 = res.GetField("role04");
            for (int i = 0; i < joRole04.Count; i++)
            {
                playerIndex.Add((int)joRole04[i].n);
            }
        }

        if (res.GetField("role05"))//猎人玩家
        {
            List<int> playerIndex = new List<int>();
            dicPlayerResult.Add(EnumPlayerIdentity.Hunter, playerIndex);
            JSONObject joRole05 = res.GetField("role05");
            for (int i = 0; i < joRole05.Count; i++)
            {
                playerIndex.Add((int)joRole05[i].n);
            }
        }

        if (res.GetField("role06"))//守护玩家
        {
            List<int> playerIndex = new List<int>();
            dicPlayerResult.Add(EnumPlayerIdentity.Guard, playerIndex);
            JSONObject joRole06 = res.GetField("role06");
            for (int i = 0; i < joRole06.Count; i++)
            {
                playerIndex.Add((int)joRole06[i].n);
            }
        }

        int addMoney = 0;
        int addExp = 0;

        if (res.GetField("addCoin"))
        {
            res.GetField(ref addMoney, "addCoin");
        }
        // reduceCoin is read only when addCoin was absent or 0, and it is negated, so reduceCoin
        // 50 gives addMoney -50.
        if (addMoney == 0 && res.GetField("reduceCoin"))
        {
            res.GetField(ref addMoney, "reduceCoin");
            addMoney = -addMoney;
        }

        if (res.GetField("addExp"))
        {
            res.GetField(ref addExp, "addExp");
        }


        // The action and vote result panels close before the result panel opens.
        UIManager.Instance.CloseMutexUI(EnumUIType.theActionUI);
        UIManager.Instance.CloseMutexUI(EnumUIType.theVoteResultUI);

        GameModule gameModule = ModuleManager.Instance.GetModule<GameModule>();

        if (gameModule != null)
        {
            List<BattlePlayerData> playerList = new List<BattlePlayerData>();
            foreach (KeyValuePair<EnumPlayerIdentity, List<int>> item in dicPlayerResult)
            {
                foreach (int playerIndex in item.Value)
                {
                    // Each listed seat's record gets its final identity and joins playerList,
                    // which the result panel receives as its fifth argument.
                    BattlePlayerData data = gameModule.GetPlayerDataByIndex(playerIndex);
                    data.SetPlayerIdentity(item.Key);
                    playerList.Add(data);
                }
            }

            UIManager.Instance.OpenMutexUI(false, true, EnumUIType.theBattleResultUI, new object[] { roleResult, gameTime, addMoney, addExp, playerList, null });
            // Clearing runs after the panel is opened with the collected records.
            gameModule.ClearGameData();
            //结算之后，游戏模式变回匹配
            RoomModule.Instance.UpdateRoomState(EnumRoomStatus.Waiting, true);
        }
        //战斗结束自己把麦关掉
        ModuleManager.Instance.GetModule<VoiceModule>().VoiceOperate(-1, -1, -1);

        // Other listeners are told after the room state change, followed by the base class
        // handling.
        Singleton<MessageController>.Instance.SendNotification("game_over", this);
        base.HandleMessage(callback);
    }
}
