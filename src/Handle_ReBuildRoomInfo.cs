/*
 * Rebuilds local game state after reconnecting into a running game. It sets TempisReLogin on
 * GameModule, then copies each optional field it finds into a GameModule setter and skips any
 * field that is absent: room ID, day and night, identity list, own identity, wolf partners,
 * per-player data, potions, sheriff, guard target and seer results. Player data must come after
 * the own identity and the partner list, because each player entry is built with them. It ends by
 * calling GameBegin(true) on the current scene as a KillerScene and joining the voice room named
 * by the room ID as anchor.
 */
using System.Collections.Generic;
public class Handle_ReBuildRoomInfo : MessageHandleBase
{
    public Handle_ReBuildRoomInfo()
    {
    }

    public override void HandleMessage(SocketIO.SocketIOEvent callback)
    {
        JSONObject jsonData = callback.data;

        GameModule gameModule = ModuleManager.Instance.GetModule<GameModule>();
        // This is set before any field is applied, so the flag is already true while the setters
        // below run.
        gameModule.TempisReLogin = true;
        // 房间ID.
        int roomID = -1;
        if (jsonData.HasField("roomID"))
        {
            jsonData.GetField(ref roomID, "roomID");
            gameModule.SetRoomID(roomID);
        }

        // 天数.
        int day = -1;
        if(jsonData.GetField("day"))
        {
            jsonData.GetField(ref day, "day");
        }

        // 昼夜.
        int night = -1;
        if (jsonData.HasField("night"))
        {
            jsonData.GetField(ref night, "night");
        }

        // 处理天数与昼夜
        if (day != -1 && night != -1)
        {
            // Day and night are applied together only when both were read; a night of 1 becomes
            // true and any other value becomes false.
            gameModule.SetGameDayInfo(day, night == 1);
        }

        // 身份列表
        List<IdentityData> identityList = new List<IdentityData>();
        if (jsonData.HasField("diff"))
        {
            Dictionary<string, string> identityDict = jsonData.GetField("diff").ToDictionary();
            foreach (var item in identityDict)
            {
                // Each key/value pair of diff becomes one IdentityData; for example, the pair
                // "3":"2" gives IdentityData("3", "2").
                identityList.Add(new IdentityData(item.Key, item.Value));
            }

            gameModule.SetIndentityList(identityList);
        }

        // 自己的身份
        int selfIdentity = 0;
        if (jsonData.HasField("identity"))
        {
            jsonData.GetField(ref selfIdentity, "identity");
            gameModule.SetSelfIdentity(selfIdentity);
        }

        // 狼友.
        List<int> wolfNumberList = new List<int>();
        if (jsonData.HasField("partner"))
        {
            JSONObject wolfFirendList = jsonData.GetField("partner");
            for (int i = 0; i < wolfFirendList.Count; i++)
            {
                // Partner numbers arrive as JSON numbers and are cast to int, so 5.0 becomes 5.
                wolfNumberList.Add((int)wolfFirendList[i].n); 
            }
            gameModule.SetPartners(wolfNumberList);
        }

        // 玩家信息.
        if (jsonData.HasField("roomRoles"))
        {
            JSONObject roomRoleList = jsonData.GetField("roomRoles");
            for (int i = 0; i < roomRoleList.Count; i++)
            {
                // 基本信息
                if (roomRoleList[i].HasField("roleBase"))
                {
                    JSONObject roleData = roomRoleList[i].GetField("roleBase");

                    if (roleData.HasField("roleID"))
                    {
                        int roleID = -1;
                        roleData.GetField(ref roleID, "roleID");

                        // Every player gets the own identity and partner list read above;
                        // selfIdentity stays 0 when identity was absent, and entries without
                        // roleBase or roleID are skipped.
                        gameModule.SetPlayerGameData(roleID, roomRoleList[i], (EnumPlayerIdentity)selfIdentity, wolfNumberList);
                    }
                }
            }

            // After all players are added, they are ordered by ascending Index, so indices 4, 1, 7
            // become 1, 4, 7.
            gameModule.BattlePlayers.Sort((left, right) =>
            {
                return left.Index.CompareTo(right.Index);
            });
        }

        // This runs whether or not partner or roomRoles were present.
        gameModule.RefreshPareners();

        // 解药
        int antidote = 0;
        if (jsonData.HasField("role04_1"))
        {
            jsonData.GetField(ref antidote, "role04_1");
            gameModule.SetUseAntidote(antidote);
        }

        // 毒药
        int poison = 0;
        if (jsonData.HasField("role04_2"))
        {
            jsonData.GetField(ref poison, "role04_2");
            gameModule.SetUsePoison(poison);
        }

        // 警长
        int captain = 0;
        if (jsonData.HasField("copTitle"))
        {
            jsonData.GetField(ref captain, "copTitle");
            gameModule.SetCopTitle(captain);

            // 更新警长状态
            gameModule.UpdateRoleCopState(-1, captain);
        }

        // 守护
        int guard = 0;
        if (jsonData.HasField("role06"))
        {
            jsonData.GetField(ref guard, "role06");
            gameModule.SetGuardTarget(guard);
        }
        // 预言.
        if (jsonData.HasField("role03"))
        {
            Dictionary<string, string> seerDict = jsonData.GetField("role03").ToDictionary();
            foreach (var item in seerDict)
            {
                // Both keys and values of role03 go through int.Parse, which throws
                // FormatException when either is not an integer string.
                gameModule.SetSeerPlayerIdentity(int.Parse(item.Key), int.Parse(item.Value));
            }
        }
        int custom = 0;
        if (jsonData.HasField("custom"))
        {
            jsonData.GetField(ref custom, "custom");
        }
        GameDebug.Log(gameModule.ToString());
        (SceneLogicManager.Instance.CurrentScene as KillerScene).GameBegin(true);
        VoiceModule voiceModule = ModuleManager.Instance.GetModule<VoiceModule>();
        // The voice room name is roomID as text, so 1024 gives "1024", and it is "-1" when roomID
        // was absent.
        voiceModule.JoinNationalRoom(roomID.ToString(), gcloud_voice.GCloudVoiceRole.ANCHOR);
    }
}
