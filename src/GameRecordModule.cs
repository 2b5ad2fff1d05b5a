/*
 * Caches match history received from the server. SendGetRecord asks for it, and the reply goes to
 * ProcessMsgRecord. That method stores game entries by id, links each role entry to its game entry
 * and stores it, then broadcasts "game_record" so listeners can read the maps through the getters.
 * The maps are created in OnLoad, so they exist only after the module has loaded.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameRecordModule : BaseObject
{
    private Dictionary<int, RoleHistoryData> _mapRoleHistory;
    private Dictionary<int, GameHistoryData> _mapGameHistory;

    public GameRecordModule()
    {
        AutoRegisterToModuleManager = true;
    }

    protected override void OnLoad()
    {
        base.OnLoad();

        _mapRoleHistory = new Dictionary<int, RoleHistoryData>();
        _mapGameHistory = new Dictionary<int, GameHistoryData>();
    }

    // 请求战绩
    public void SendGetRecord()
    {
        // The request carries an empty JSON body.
        JSONObject jsonData = new JSONObject();
        Singleton<GameNet>.Instance.Send(MessageID.GameHistory, jsonData, true);
    }

    public void ProcessMsgRecord(JSONObject data)
    {
        List<RoleHistoryData> roleHistory = Utilities.TryReadJsonList<RoleHistoryData>("roleHistorys", data);
        List<GameHistoryData> gameHostory = Utilities.TryReadJsonList<GameHistoryData>("gameHistorys", data);
        // Game entries must be stored first, because the role loop below looks up each one by
        // GameHistoryId.
        for (int i = 0; i < gameHostory.Count; i++)
        {
            AddGameHistory(gameHostory[i]);
        }

        for (int i = 0; i < roleHistory.Count; i++)
        {
            RoleHistoryData rh = roleHistory[i];
            GameHistoryData gameh = GetGameHistory(rh.GameHistoryId);
            // A role entry whose game entry is unknown is logged and dropped, not stored.
            if (gameh == null)
            {
                GameDebug.LogError(" GetGameHistory Error   " + rh.GameHistoryId);
                continue;
            }
            rh.GameHisData = gameh;
            AddRoleHistory(rh);
        }

        // Sent after all entries are stored, with this module as the sender and no payload.
        Singleton<MessageController>.Instance.SendNotification("game_record", this, null);
    }

    public RoleHistoryData GetRoleHistory(int id)
    {
        if (_mapRoleHistory.ContainsKey(id))
        {
            return _mapRoleHistory[id];
        }
        return null;
    }

    public GameHistoryData GetGameHistory(int id)
    {
        if (_mapGameHistory.ContainsKey(id))
        {
            return _mapGameHistory[id];
        }
        return null;
    }

    /// <summary>
    /// Returns the live dictionary, not a copy, so callers see later additions.
    /// </summary>
    public Dictionary<int, RoleHistoryData> GetRoleHistory()
    {
        return _mapRoleHistory;
    }

    public Dictionary<int, GameHistoryData> GetGameHistory()
    {
        return _mapGameHistory;
    }

    /// <summary>
    /// Keys by HistoryId. A repeated id keeps the first entry and ignores the new one, so a stored
    /// record is never overwritten.
    /// </summary>
    private void AddRoleHistory(RoleHistoryData data)
    {
        if (_mapRoleHistory.ContainsKey(data.HistoryId))
        {
            return;
        }

        _mapRoleHistory.Add(data.HistoryId, data);
    }

    /// <summary>
    /// Uses the same first-wins rule, keyed by GHistoryId.
    /// </summary>
    private void AddGameHistory(GameHistoryData data)
    {
        if (_mapGameHistory.ContainsKey(data.GHistoryId))
        {
            return;
        }

        _mapGameHistory.Add(data.GHistoryId, data);
    }
}
