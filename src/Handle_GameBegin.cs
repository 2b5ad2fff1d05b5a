/*
 * Sets up local game state when a match begins. It reads identity, room ID, partner IDs, an
 * identity table and every seated role into GameModule, and orders players by Index. It then
 * starts play, switches voice to listening with the mic closed, sets the room to Day and
 * broadcasts game_begin.
 */
using SocketIO;
using System.Collections.Generic;
using System.Linq;
using System;

public class Handle_GameBegin : MessageHandleBase
{
    public override void HandleMessage(SocketIOEvent callback)
    {
        var gameModule = ModuleManager.Instance.GetModule<GameModule>();
        var data = callback.data;

        //设置自己身份
        int identity = 0;
        // identity stays 0 when the field is absent, yet it is still cast to EnumPlayerIdentity
        // for every player below.
        if (data.HasField("identity"))
        {
            data.GetField(ref identity, "identity");
            gameModule.SetSelfIdentity(identity);
        }

        int custom = 0;
        if (data.HasField("custom"))
        {
            data.GetField(ref custom, "custom");
        }

        //房间ID
        int roomID = -1;
        if (data.HasField("roomID"))
        {
            data.GetField(ref roomID, "roomID");
            gameModule.SetRoomID(roomID);
        }

        //设置伙伴
        List<int> partners = new List<int>();
        // partners stays empty when the field is missing, and this same list goes to each
        // SetPlayerGameData call. Each entry is a JSON number truncated to int.
        if (data.HasField("partner"))
        {
            var partnersJsonObj = data.GetField("partner");
            for (int i = 0; i < partnersJsonObj.Count; i++)
            {
                partners.Add((int)partnersJsonObj[i].n);
            }
            gameModule.SetPartners(partners);
        }

        //设置身份列表
        List<IdentityData> identityDatas = new List<IdentityData>();
        if (data.HasField("diff"))
        {
            // Each key/value string pair of diff becomes one IdentityData, in the order the
            // dictionary yields them.
            Dictionary<string, string> diff = data.GetField("diff").ToDictionary();
            foreach (var item in diff)
            {
                identityDatas.Add(new IdentityData(item.Key, item.Value));
            }
            gameModule.SetIndentityList(identityDatas);
        }
        if (data.HasField("roomRoles"))
        {
            JSONObject roomRolesJsonObj = data.GetField("roomRoles");
            for (int i = 0; i < roomRolesJsonObj.Count; i++)
            {
                // Entries lacking roleBase or roleID are skipped without error.
                if (roomRolesJsonObj[i].HasField("roleBase"))
                {
                    var roleBaseJsonObj = roomRolesJsonObj[i].GetField("roleBase");
                    if (roleBaseJsonObj.HasField("roleID"))
                    {
                        int roleID = -1;
                        roleBaseJsonObj.GetField(ref roleID, "roleID");

                        gameModule.SetPlayerGameData(roleID, roomRolesJsonObj[i], (EnumPlayerIdentity)identity,partners);
                    }
                }
            }
            // The partner refresh and the ascending sort by Index run only when roomRoles was
            // present, and only after every player has been added.
            gameModule.RefreshPareners();
            gameModule.BattlePlayers.Sort((BattlePlayerData left, BattlePlayerData right) =>
            {
                return left.Index.CompareTo(right.Index);
            });
        }

        GameDebug.Log(gameModule.ToString());
        // Only custom == 0, which includes an absent field, calls PlayGame. Other values skip it
        // but still run the voice and room steps.
        if (custom == 0)
        {
            gameModule.PlayGame(null);
        }
        ModuleManager.Instance.GetModule<VoiceModule>().OperateSpeaker(true);
        ModuleManager.Instance.GetModule<VoiceModule>().OperateMic(false);

        RoomModule.Instance.UpdateRoomState(EnumRoomStatus.Day, false);
        Singleton<MessageController>.Instance.SendNotification("game_begin", this, null);
    }
}
