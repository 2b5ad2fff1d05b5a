/*
 * Keeps the client's view of one match: the seated players, the local player's identity and
 * partners, night-role results, and the volt and sheriff-campaign lists. Handlers fill this state
 * through the Set and Update methods, and the UI reads it back. The Send methods build small JSON
 * payloads and hand them to GameNet with a MessageID. ClearGameData resets the per-match state and
 * ends any KillerScene. StartScheduleAction turns a night step plus the local identity into
 * opening or closing the action UI, then broadcasts refresh_actionstatus. The same file holds a
 * debug OnGUI panel, a replay record parsed from JSON, static enum-to-icon helpers, and a
 * per-player settlement record.
 */
using System;
using System.Collections.Generic;
using gcloud_voice;
using System.Text;
using UnityEngine;

public class GameModule : BaseObject
{

	/// <summary>
	/// Raw value from SetUseAntidote. IsYetUseAntidote treats any positive value as used, so 0 or a
	/// negative value means the antidote is still available.
	/// </summary>
	private int _yetUseAntidoteIdx;

    /// <summary>
    /// Raw value from SetUsePoison, read the same way as the antidote value: only a positive number
    /// counts as used.
    /// </summary>
    private int _yetUsePoisonIdx;
    /// <summary>
    /// Set to false by the constructor and by ClearGameData; nothing in this class sets it to true.
    /// </summary>
    public bool isExitCampaignSheriff = false;

    public bool TempisReLogin = false;
	#region const define
	/// <summary>
	/// -1 means no ready check is pending. ClearGameData and GameReadyTimeout both restore it.
	/// </summary>
	private const int GAMEREADY_ID_DEFAULT = -1;
	/// <summary>
	/// -1 means no room. Unlike ReadyID, ClearGameData leaves RoomID alone, so the last room id
	/// outlives a cleared match.
	/// </summary>
	private const int ROOM_ID_DEFAULT = -1;
	#endregion

	#region gameplay property
	/// <summary>
	/// 准备ID
	/// </summary>
	/// <value>the match ready I.</value>
	public int ReadyID { get; private set; }
	/// <summary>
	/// 房间ID
	/// </summary>
	/// <value>the room I.</value>
	public int RoomID{ get; private set; }
	/// <summary>
	/// 玩家信息列表
	/// </summary>
	public List<BattlePlayerData> BattlePlayers{ get; private set; }
	/// <summary>
	/// 身份列表
	/// </summary>
	public List<IdentityData> IdentityList{ get; private set; }
	/// <summary>
	/// 自己的身份
	/// </summary>
	public EnumPlayerIdentity SelfIdentity{ get; private set; }
	/// <summary>
	/// 同伴列表
	/// </summary>
	public List<int> PartnerList{ get; private set; }
	/// <summary>
	/// 查看谁的身份
	/// </summary>
    public Dictionary<long, int> SeerPlayersDict { get; private set; }

    /// <summary>
    /// Together with IsYetUsePoison, this lets StartScheduleAction skip the witch panel once both
    /// potions are gone.
    /// </summary>
    public bool IsYetUseAntidote
    {
        get
        {
            return _yetUseAntidoteIdx > 0;
        }
    }

    public bool IsYetUsePoison
    {
        get
        {
            return _yetUsePoisonIdx > 0;
        }
    }

    /// <summary>
    /// Holds a RoleID, not a seat index. SetWolfTarget converts the seat to a RoleID, and 0 means
    /// no target.
    /// </summary>
    public long WolfTarget { get; private set; }

	/// <summary>
	/// Stored exactly as the server sends it, with no seat-to-RoleID conversion, unlike WolfTarget.
	/// </summary>
	public int GuardTarget{ get; private set; }

	/// <summary>
	/// Filled only while it is empty. Later non-null SetVoltList calls go to SecondVoltTargetList.
	/// </summary>
	public List<BattlePlayerData> FirstVoltTargetList{ get; private set; }

    public List<BattlePlayerData> SecondVoltTargetList{ get; private set; }

	/// <summary>
	/// Only appended to by SetCampaignList, while CurCampaignSheriffList holds just the latest
	/// call's players.
	/// </summary>
	public List<BattlePlayerData> CampaignSheriffList{ get; private set; }

    public List<BattlePlayerData> CurCampaignSheriffList{ get; private set; }

	public List<int> MicOrderList{ get; private set; }

    public int CopTitleIndex { get; private set; }

    public int Day { get; private set; }

    public bool IsNight { get; private set; }

    public DateTime ActionEndTime { get; private set; }



    #endregion

    /// <summary>
    /// Registers itself with the module manager and starts with every list empty, an unknown
    /// identity and both ids at -1. ClearGameData restores this state, except that RoomID is reset
    /// only here.
    /// </summary>
    public GameModule()
		: base()
	{
		AutoRegisterToModuleManager = true;
		ReadyID = GAMEREADY_ID_DEFAULT;
		RoomID = ROOM_ID_DEFAULT;
		SelfIdentity = EnumPlayerIdentity.Unknown;
		PartnerList = new List<int>();
		BattlePlayers = new List<BattlePlayerData>();
		IdentityList = new List<IdentityData>();
        SeerPlayersDict = new Dictionary<long, int>();
        FirstVoltTargetList = new List<BattlePlayerData>();
        SecondVoltTargetList = new List<BattlePlayerData>();
		CampaignSheriffList = new List<BattlePlayerData>();
        CurCampaignSheriffList = new List<BattlePlayerData>();
		MicOrderList = new List<int>();
        _yetUseAntidoteIdx = 0;
        _yetUsePoisonIdx = 0;
        GuardTarget = 0;
		WolfTarget = 0;
        CopTitleIndex = 0;
        isExitCampaignSheriff = false;
    }

    /// <summary>
    /// Clears match data, which also ends any active KillerScene, before the base release runs.
    /// </summary>
    protected override void OnRelease()
	{
		ClearGameData();

		base.OnRelease();
	}

	/// <summary>
	/// Swaps in new collections instead of clearing the old ones, so a caller still holding an old
	/// list keeps its contents. RoomID, SelfIdentity, Day, IsNight and ActionEndTime are left
	/// unchanged. If the current scene is a KillerScene, it is told GameOver.
	/// </summary>
	public void ClearGameData()
	{
		ReadyID = GAMEREADY_ID_DEFAULT;

		PartnerList = new List<int>();
		BattlePlayers = new List<BattlePlayerData>();
		IdentityList = new List<IdentityData>();
        SeerPlayersDict = new Dictionary<long, int>();
        FirstVoltTargetList = new List<BattlePlayerData>();
        SecondVoltTargetList = new List<BattlePlayerData>();
		CampaignSheriffList = new List<BattlePlayerData>();
        CurCampaignSheriffList = new List<BattlePlayerData>();
		MicOrderList = new List<int>();
        _yetUseAntidoteIdx = 0;
        _yetUsePoisonIdx = 0;
        GuardTarget = 0;
        WolfTarget = 0;
        CopTitleIndex = 0;
        isExitCampaignSheriff = false;
        KillerScene kScene = SceneLogicManager.Instance.CurrentScene as KillerScene;
        if (kScene != null)
        {
            kScene.GameOver();
        }
	}

    /// <summary>
    /// Replaces the contents in place, so references held elsewhere see the new list. ls must not
    /// be null, or AddRange throws.
    /// </summary>
    public void SetIndentityList(List<IdentityData> ls)
    {
        IdentityList.Clear();
        IdentityList.AddRange(ls);
    }

	public void SetPartners(List<int> ls)
	{
		PartnerList.Clear();
		PartnerList.AddRange(ls);
	}

	/// <summary>
	/// Gives each partner seat the local player's own identity. Call it after BattlePlayers and
	/// SelfIdentity are set. A seat with no matching player is logged along with the current player
	/// count.
	/// </summary>
	public void RefreshPareners()
	{
		if (PartnerList != null)
		{
			for (int i = 0; i < PartnerList.Count; i++)
			{
				BattlePlayerData data = GetPlayerDataByIndex(PartnerList[i]);
				if (data != null)
				{
					data.SetPlayerIdentity(SelfIdentity);
				}
                else
                {
                    Debug.LogError(BattlePlayers.Count + "  Set Data  Error  SetPartners .  Index. " + PartnerList[i]);
                }
			}
		}
	}

	/// <summary>
	/// Casts the raw server integer with no range check, so an unlisted value becomes an unnamed
	/// enum value.
	/// </summary>
	public void SetSelfIdentity(int identity)
	{
		SelfIdentity = (EnumPlayerIdentity)identity;
	}


	public void SetGameDayInfo(int day, bool isNight)
	{
		Day = day;
		IsNight = isNight;
	}

	/// <summary>
	/// time is in seconds from now. Storing an absolute UTC deadline lets any frame recompute the
	/// countdown; for example, time 30 gives a deadline of now + 30 s.
	/// </summary>
	public void SetActionEndTime(int time)
	{
		ActionEndTime = DateTime.UtcNow.AddSeconds(time);
	}

	#region Battle logic

	/// <summary>
	/// 初始化对战信息
	/// </summary>
	/// <param name="readyId">游戏准备ID</param>
	/// <param name="players">游戏玩家信息</param>
	/// <param name="isReady"></param>
	public void InitBattleData(int readyId, List<BattlePlayerData> players, bool isReady = true)
	{
		// Keeps the id that SendGameReady later echoes back to the server.
		ReadyID = readyId;
		BattlePlayers.Clear();
		BattlePlayers.AddRange(players);
	}

	/// <summary>
	/// 玩家游戏准备
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void WhenPlayerReady(int id)
	{
		// The player_ready notification is sent even when no seated player has this RoleID.
		BattlePlayerData data = BattlePlayers.Find(p => { return p.RoleID == id; });
        if (data != null)
            data.SetPlayerReadyStatus(true);
        Singleton<MessageController>.Instance.SendNotification("player_ready", this, id);
    }

	/// <summary>
	/// 设置玩家游戏数据
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void SetPlayerGameData(int id,JSONObject data, EnumPlayerIdentity identity, List<int> partnerList)
	{
		// Updates the player with this RoleID if one exists, otherwise appends a new player built
		// from the same data. Either way, listeners then get identity_update with no payload.
		BattlePlayerData player = BattlePlayers.Find(p => { return p.RoleID == id; });
		if (player != null)
		{
			player.SetPlayerGameData(data,identity, partnerList);
		}
		else
		{
			BattlePlayers.Add(new BattlePlayerData(data,identity, partnerList));
		}

        //刷新一次
        Singleton<MessageController>.Instance.SendNotification("identity_update", this, null);
    }

	#endregion

	#region Game opration && logic
	/// <summary>
	/// 发送游戏准备
	/// </summary>
	public void SendGameReady()
	{
		GameDebug.Log("发送开始准备游戏 准备ID：" + ReadyID);

		JSONObject data = new JSONObject();
		// If no ready check is pending, this sends the default -1.
		data.AddField("rd", ReadyID);
		Singleton<GameNet>.Instance.Send(MessageID.GameReady, data);
	}

	/// <summary>
	/// Counts players flagged ready. For example, 12 seated players with 5 ready gives 5.
	/// </summary>
	public int GetReadyCount()
	{
		int count = 0;
		for (int i = 0; i < BattlePlayers.Count; i++)
		{
			if (BattlePlayers[i].IsReady)
				count++;
		}

		return count;
	}

	/// <summary>
	/// 设置房间ID
	/// </summary>
	/// <param name="id">房间ID</param>
	public void SetRoomID(int id)
	{
		RoomID = id;
	}

	public BattlePlayerData GetBattlePlayerInfo(long roleId)
	{
		// Returns the first player with this RoleID, or null if none matches.
		BattlePlayerData data = BattlePlayers.Find(p => { return p.RoleID == roleId; });
		if (data != null)
		{
			return data;
		}

		return null;
	}

	public BattlePlayerData GetSelfData()
	{
		return BattlePlayers.Find(p => { return p.IsPlayerSelf; });
	}

	/// <summary>
	/// Returns the local player's seat index, or -1 when the local player is not in BattlePlayers.
	/// </summary>
	public int GetMineIndex()
	{
		BattlePlayerData data = GetSelfData();
		if (data != null)
		{
			return data.Index;
		}

		return -1;
	}

	public void EnterGame()
	{
		// The heartbeat starts before the scene change. OnEnterGame opens the main UI as the scene
		// change's callback.
		Game.Instance.StartHeartbeat();
		SceneLogicManager.Instance.ChangeScene((int)EnumSceneID.MainScene, true, true, OnEnterGame);
    }

	private void OnEnterGame(object data = null)
	{
		UIManager.Instance.OpenMutexUI(true, EnumUIType.theMainUI);
	}

	/// <summary>
	/// Expects the current scene to be a KillerScene and RoomID to be set already. The voice room
	/// name is RoomID as a decimal string, joined in the anchor role.
	/// </summary>
	public void PlayGame(object data = null)
	{
		(SceneLogicManager.Instance.CurrentScene as KillerScene).GameBegin();
		//先进入房间
		VoiceModule voiceModule = ModuleManager.Instance.GetModule<VoiceModule>();
		voiceModule.JoinNationalRoom(RoomID.ToString(), GCloudVoiceRole.ANCHOR);
	}

	/// <summary>
	/// data must be a boxed int. 1 reopens the main UI, 2 asks the server for room info, and any
	/// other value only restarts the heartbeat.
	/// </summary>
	public void RePlayGame(object data = null)
	{
		Game.Instance.StartHeartbeat();
		if ((int)data==1)
			UIManager.Instance.OpenMutexUI(true, EnumUIType.theMainUI);
		else if((int)data == 2)
		{
			Singleton<GameNet>.Instance.Send(MessageID.GetRoomInfo);
		}
	}



	public void LeaveGame()
	{
		(SceneLogicManager.Instance.CurrentScene as KillerScene).GameEnd();
		// ClearGameData does not reset RoomID, so QuitRoom below still receives the room just
		// left.
		ClearGameData();
		ModuleManager.Instance.GetModule<VoiceModule>().QuitRoom(RoomID.ToString());


	}

	/// <summary>
	/// Payload is {"action", "target"}, sent as GameNightAction. Both values are passed through
	/// unchecked.
	/// </summary>
	public void SendNightAction(int action, int target)
	{
		GameDebug.Log("晚上行动Id：" + action + "--目标 ==" + target);
		JSONObject data = new JSONObject();
		data.AddField("action", action);
		data.AddField("target", target);

		Singleton<GameNet>.Instance.Send(MessageID.GameNightAction, data);
	}

	/// <summary>
	/// All three overloads send GameDayTimeAction with the action as an int. They differ only in
	/// the extra "target" or "msg" field.
	/// </summary>
	public void SendDayTimeAction(DayTimeAction action)
	{
		GameDebug.Log("白天行动Id：" + action);
		JSONObject data = new JSONObject();
		data.AddField("action", (int)action);
		Singleton<GameNet>.Instance.Send(MessageID.GameDayTimeAction, data);
	}

	public void SendDayTimeAction(DayTimeAction action, int target)
	{
		GameDebug.Log("白天行动Id：" + action + "--目标 ==" + target);
		JSONObject data = new JSONObject();
		data.AddField("action", (int)action);
		data.AddField("target", target);
		Singleton<GameNet>.Instance.Send(MessageID.GameDayTimeAction, data);
	}

	public void SendDayTimeAction(DayTimeAction action, string msg)
	{
		GameDebug.Log("白天行动Id：" + action + "--信息 ==" + msg);
		JSONObject data = new JSONObject();
		data.AddField("action", (int)action);
		data.AddField("msg", msg);
		Singleton<GameNet>.Instance.Send(MessageID.GameDayTimeAction, data);
	}

	/// <summary>
	/// The match type travels as its integer value under "qt".
	/// </summary>
	public void SendMatchGame(MatchGameType matchType)
	{
		JSONObject data = new JSONObject();
		data.AddField("qt", (int)matchType);
		Singleton<GameNet>.Instance.Send(MessageID.MatchGame, data);
	}

	/// <summary>
	/// "qt" is added only when cancel is non-zero, so the default call sends an empty object.
	/// </summary>
	public void SendCompeteGame(int cancel = 0)
    {
        JSONObject data = new JSONObject();
        if(cancel != 0) data.AddField("qt", cancel);
        Singleton<GameNet>.Instance.Send(MessageID.Compete, data);
    }

    public void SendGetCompeteReward(int type)
    {
        JSONObject data = new JSONObject();
        data.AddField("type", type);
        Singleton<GameNet>.Instance.Send(MessageID.CompeteReward, data);
    }
	#endregion

	#region 消息处理
    public void ProcessGetCompeteReward(JSONObject json)
    {
    }

    public void SetSeerPlayerIdentity(int index, int identity)
    {
        // Converts the seat index to a RoleID so the result stays keyed by player rather than
        // seat. The notification's flag is true only when identity is 1, and an unknown seat is
        // ignored.
        BattlePlayerData player = BattlePlayers.Find(p => { return p.Index == index; });
        if(player != null)
        {
            SeerPlayersDict[player.RoleID] = identity;
            Singleton<MessageController>.Instance.SendNotification("SeerShowPlayerIdentity", player, identity == 1);
        }
    }

    public void SetCopTitle(int copTitle)
    {
        CopTitleIndex = copTitle;
    }

    /// <summary>
    /// Index 0 clears the target. A non-zero index with no seated player leaves the previous target
    /// unchanged. Example: if seat 3 holds RoleID 1005, index 3 sets WolfTarget to 1005.
    /// </summary>
    public void SetWolfTarget(int index)
	{
		if (index == 0)
		{
            WolfTarget = 0;
			return;
		}

		BattlePlayerData player = BattlePlayers.Find(p => { return p.Index == index; });
		if (player != null)
		{
			WolfTarget = player.RoleID;
		}
	}

    /// <summary>
    /// Stored raw and read through IsYetUseAntidote.
    /// </summary>
    public void SetUseAntidote(int isuse)
    {
        _yetUseAntidoteIdx = isuse;
    }

    public void SetUsePoison(int isuse)
    {
        _yetUsePoisonIdx = isuse;
    }

    public void SetGuardTarget(int tar)
	{
		GuardTarget = tar;
	}

	/// <summary>
	/// Replaced in place, keeping the same list instance.
	/// </summary>
	public void SetMicOrder(List<int> ls)
	{
		MicOrderList.Clear();
		MicOrderList.AddRange(ls);
	}

	/// <summary>
	/// 设置电击器目标列表.
	/// </summary>
	/// <param name="volt">目标位置列表</param>
	public void SetVoltList(List<int> volt)
	{
		if (volt == null)
		{
			FirstVoltTargetList.Clear();
			SecondVoltTargetList.Clear();

			return;
		}

		if (FirstVoltTargetList.Count <= 0)
		{
			for (int i = 0; i < volt.Count; i++)
			{
				BattlePlayerData target = BattlePlayers.Find(p => { return p.Index == volt[i]; });
				if (target != null)
				{
					FirstVoltTargetList.Add(target);
				}
			}
		}
		else
		{
			SecondVoltTargetList.Clear();
			for (int i = 0; i < volt.Count; i++)
			{
				BattlePlayerData target = BattlePlayers.Find(p => { return p.Index == volt[i]; });
				if (target != null)
				{
					SecondVoltTargetList.Add(target);
				}
			}
		}
	}

    /// <summary>
    /// 开始行动.
    /// </summary>
    /// <param name="scheduleType">Schedule type.</param>
    /// <param name="time">Time.</param>
    public void StartScheduleAction(Night_Schedule scheduleType, int time)
	{
		BattlePlayerData selfdata = GetSelfData();
		if (selfdata != null && selfdata.Status == EnumPlayerStatus.Dead)
		{
			Singleton<MessageController>.Instance.SendNotification("refresh_actionstatus", this, scheduleType,time);
			return;
		}
		switch (scheduleType)
		{
			case Night_Schedule.NIGHT_SCHEDULE_0:
				switch (SelfIdentity)
				{
					// Thief and Cupid get no panel at step 0.
					case EnumPlayerIdentity.Thief:
                        break;
					case EnumPlayerIdentity.Cupid:
                        break;
					case EnumPlayerIdentity.Guard:
						UIManager.Instance.OpenMutexUI(
						    false,
						    EnumUIType.theActionUI,
							NightAction.NIGHT_TYPE_7);
						break;
					case EnumPlayerIdentity.Prophet:
						UIManager.Instance.OpenMutexUI(
						    false,
						    EnumUIType.theActionUI,
							NightAction.NIGHT_TYPE_1);
						break;
					case EnumPlayerIdentity.Werewolf:
						UIManager.Instance.OpenMutexUI(
						    false,
						    EnumUIType.theActionUI,
						    NightAction.NIGHT_TYPE_2);
						break;
				}
				break;
			case Night_Schedule.NIGHT_SCHEDULE_3:
				if (SelfIdentity == EnumPlayerIdentity.Guard)
				{
					UIManager.Instance.CloseMutexUI(EnumUIType.theActionUI);
                }
				break;
			case Night_Schedule.NIGHT_SCHEDULE_4:
				if (SelfIdentity == EnumPlayerIdentity.Prophet)
				{
					UIManager.Instance.CloseMutexUI(EnumUIType.theActionUI);
                }
				break;
			case Night_Schedule.NIGHT_SCHEDULE_5:
				switch (SelfIdentity)
				{
					case EnumPlayerIdentity.Werewolf:
						UIManager.Instance.CloseMutexUI(EnumUIType.theActionUI);
                        break;
					case EnumPlayerIdentity.Witch:
						// The witch returns early once both potions are used, so
						// refresh_actionstatus is not sent for this step.
						if (IsYetUseAntidote && IsYetUsePoison)
						{
                            return;
						}
						UIManager.Instance.OpenMutexUI(
						    false,
						    EnumUIType.theActionUI,
						    NightAction.NIGHT_TYPE_3);
						break;
				}
				break;
			case Night_Schedule.NIGHT_SCHEDULE_6:
				switch (SelfIdentity)
				{
					case EnumPlayerIdentity.Witch:
						UIManager.Instance.CloseMutexUI(EnumUIType.theActionUI);
                        break;
				}
				break;
		}

		Singleton<MessageController>.Instance.SendNotification("refresh_actionstatus", this, scheduleType, time);
	}

	/// <summary>
	/// Opens the sheriff campaign UI and passes the time to it as its argument.
	/// </summary>
	public void CampaignSheriffBox(int time)
	{
		UIManager.Instance.OpenMutexUI(
			false,
            EnumUIType.theInCopUI,
			time);
	}


	/// <summary>
	/// null clears both lists. Otherwise the current list is replaced by the matched players, while
	/// the cumulative list is only appended to. Example: [1,4] then [4] gives cumulative {1,4,4}
	/// and current {4}.
	/// </summary>
	public void SetCampaignList(List<int> volt)
	{
		if (volt == null)
		{
			CampaignSheriffList.Clear();
            CurCampaignSheriffList.Clear();

			return;
		}

		CurCampaignSheriffList.Clear();
		for (int i = 0; i < volt.Count; i++)
		{
			BattlePlayerData target = BattlePlayers.Find(p => { return p.Index == volt[i]; });
			if (target != null)
			{
				CampaignSheriffList.Add(target);
                CurCampaignSheriffList.Add(target);
			}
		}
	}


	#endregion

	#region DEBUG

	/// <summary>
	/// Debug summary of room, player count, own seat, partners and identity counts. The identity
	/// section is not followed by a line break.
	/// </summary>
	public override string ToString()
	    {
	        StringBuilder sb = new StringBuilder();
	        sb.AppendLine("===================游戏信息===================");
	        sb.AppendLine("房间ID：" + RoomID);
			sb.AppendLine("玩家数量：" + BattlePlayers.Count);			
			sb.AppendLine("自己身份：" + SelfIdentity);
			BattlePlayerData selfdata = GetSelfData();
			if(selfdata != null)
			{
				sb.AppendLine("自己的位置:"+selfdata.Index);
			}
			if(PartnerList.Count > 0)
			{
				sb.AppendLine("同伴数量（包括自己）："+PartnerList.Count);
				sb.Append("同伴位置信息：[");
				for(int i=0;i<PartnerList.Count;i++)
				{
					sb.Append( PartnerList[i]+" ");
				}
				sb.AppendLine("]");
			}
           	sb.Append("身份信息："); ;
            for(int i=0;i<IdentityList.Count;i++)
           {
                sb.Append( IdentityList[i].Identity+":"+ IdentityList[i].Num+" ");
            }

            
	        sb.AppendLine("===================游戏信息===================");

	        return sb.ToString();
	    }
	#endregion

	#region 升级版 


	/// <summary>
	/// readyId is only logged. The pending ready id and the ready UI are reset whether or not
	/// readyId matches ReadyID.
	/// </summary>
	public void GameReadyTimeout(int readyId)
	{
		GameDebug.Log("游戏准备ID:" + readyId + "超时");
		ReadyID = GAMEREADY_ID_DEFAULT;
		UIManager.Instance.CloseMutexUI(EnumUIType.theGameReadyUI);
	}

	/// <summary>
	/// Returns the first player at this seat index, or null if none matches.
	/// </summary>
	public BattlePlayerData GetPlayerDataByIndex(int index)
	{
		return BattlePlayers.Find(p => { return p.Index == index; });
	}

	public void UpdateRoleState(int index, int status)
	{
		// An unknown seat is ignored.
		BattlePlayerData data = GetPlayerDataByIndex(index);
		if (data != null)
		{
			data.SetStatus((EnumPlayerStatus)status);
		}
	}

	/// <summary>
	/// Pass -1 as lastIndex when there was no previous holder. Any other lastIndex, and nowIndex,
	/// must match seated players.
	/// </summary>
	public void UpdateRoleCopState(int lastIndex, int nowIndex)
	{
		BattlePlayerData data = null;
		if (lastIndex != -1)
		{
			data = GetPlayerDataByIndex(lastIndex);
			data.SetCop(false);
		}
		data = GetPlayerDataByIndex(nowIndex);
		data.SetCop(true);
	}

	public void LeaveRoom()
	{
		JSONObject data = new JSONObject();
		// Sends the current RoomID under "roomID" with the GameRoleStatus message.
		data.AddField("roomID", RoomID);
		Singleton<GameNet>.Instance.Send(MessageID.GameRoleStatus, data);
	}

    public void SendAutoRefuseFriend()
    {
        JSONObject data = new JSONObject();
        Singleton<GameNet>.Instance.Send(MessageID.AutoRefuseFriend, data);
    }

    public void SendCompeteInfo(int targetId)
    {
        JSONObject data = new JSONObject();
        // When targetId is the local role, "target" is left out and an empty payload is sent.
        if (targetId != PlayerModule.Instance.Role.RoleID)
        {
            data.AddField("target", targetId);
        }

        Singleton<GameNet>.Instance.Send(MessageID.CompeteInfo, data);
    }
	#endregion
}
/// <summary>
/// Debug overlay that lets a Prophet or Werewolf send a night action by typing a seat number.
/// </summary>
public class GameTest : MonoBehaviour
{
	private GameModule gmModule;
	private PlayerModule playerModule;

	private String strContent = "1";
	private String strTarget = "2";

	void Start()
	{
		// OnGUI relies on these cached modules, so Start must run before the first GUI pass.
		gmModule = ModuleManager.Instance.GetModule<GameModule>();
		playerModule = ModuleManager.Instance.GetModule<PlayerModule>();
	}

	private void OnGUI()
	{
		BattlePlayerData player = gmModule.GetBattlePlayerInfo(playerModule.Role.RoleID);
		// Nothing is drawn until the local player is seated. The text fields accept up to 2
		// characters; an empty or non-numeric one sends nothing.
		if (player == null)
			return;
		int target;
		// GUI.Button is true only on the click frame. The action is sent only if the text parses
		// as an integer.
		if (player.Identity == EnumPlayerIdentity.Prophet)
		{
			if (GUI.Button(new Rect(50, 100, 200, 200), "验人") && int.TryParse(strTarget, out target))
			{
				gmModule.SendNightAction((int)NightAction.NIGHT_TYPE_1,target);
			}
			strTarget = GUI.TextField(new Rect(370, 100, 200, 200), strTarget, 2);
		}
		else if(player.Identity == EnumPlayerIdentity.Werewolf)
		{
            if (GUI.Button(new Rect(50, 300, 200, 200), "杀人") && int.TryParse(strContent, out target))
            {
                gmModule.SendNightAction((int)NightAction.NIGHT_TYPE_2,target);
            }
            strContent = GUI.TextField(new Rect(370, 300, 200, 200), strContent, 2);
        }

	}
}

/// <summary>
/// 对局复盘记录信息
/// </summary>
public class GameHistoryData : IReadJsonData
{
	/// <summary>
	/// 对局ID
	/// </summary>
	public int GHistoryId;

	/// <summary>
	/// 开始时间
	/// </summary>
	public int StartTime;

	/// <summary>
	/// 结束时间
	/// </summary>
	public int EndTime;

	/// <summary>
	/// 玩家身份信息 key 是roleid
	/// </summary>
	public Dictionary<int, GameIdentityData> MapIdentities;

	/// <summary>
	/// 复盘信息列表
	/// </summary>
	public List<GameReviewData> ListReview;

	/// <summary>
	/// 读取数据
	/// </summary>
	/// <param name="data"></param>
	public void ReadData(JSONObject data)
	{
		// The start and end times arrive as strings and go through int.Parse, which throws on
		// non-numeric text.
		GHistoryId = Utilities.TryReadJsonInt("historyID", data);
		StartTime = int.Parse(Utilities.TryReadJsonString("startTime", data));
		EndTime = int.Parse(Utilities.TryReadJsonString("endTime", data));
		ListReview = Utilities.TryReadJsonList<GameReviewData>("records", data);

		List<GameIdentityData> listIdentity = Utilities.TryReadJsonList<GameIdentityData>("identitys", data);

		MapIdentities = new Dictionary<int, GameIdentityData>();
		for (int n = 0; n < listIdentity.Count; n++)
		{
			GameIdentityData datas = listIdentity[n];
			// When a RoleID appears twice, the first entry is kept.
			if (!MapIdentities.ContainsKey(datas.BattlePlayerData.RoleID))
			{
				MapIdentities.Add(datas.BattlePlayerData.RoleID, datas);
			}
		}
	}

	/// <summary>
	/// Returns null when the RoleID is absent.
	/// </summary>
	public GameIdentityData GetIdentityData(int roleId)
	{
		if (MapIdentities.ContainsKey(roleId))
		{
			return MapIdentities[roleId];
		}

		return null;
	}

	/// <summary>
	/// Linear scan that returns the first entry whose seat matches, or null.
	/// </summary>
	public GameIdentityData GetIdentityDataIdx(int idx)
	{
		GameIdentityData data = null;
		foreach (KeyValuePair<int, GameIdentityData> dic in MapIdentities)
		{
			if (dic.Value.Index == idx)
			{
				data = dic.Value;
				break;
			}
		}
		return data;
	}

	/// <summary>
	/// Returns the first entry holding this identity. When several players share a role, which one
	/// comes back depends on the Dictionary's enumeration order.
	/// </summary>
	public GameIdentityData GetIdentityData(EnumPlayerIdentity identity)
	{
		GameIdentityData data = null;
		foreach (KeyValuePair<int, GameIdentityData> dic in MapIdentities)
		{
			if (dic.Value.Identity == identity)
			{
				data = dic.Value;
				break;
			}
		}
		return data;
	}
}

public class GameIconNameTools
{
	/// <summary>
	/// Picks one of two icons by sex; any value other than Male takes the else branch.
	/// MakePixelPerfect then resizes the widget to the texture.
	/// </summary>
	public static void SetGender(UITexture tex, PlayerSexType type)
	{
		string str = string.Empty;
		if (type == PlayerSexType.Male)
		{
			str = "lrs_icon_nv";
		}
		else
		{
			str = "lrs_icon_nan";
		}

		tex.mainTexture = UIManager.Instance.GetIcon(str);
		tex.MakePixelPerfect();
	}

    public static void SetContest(UITexture tex, string name)
    {
        // The name is looked up under the contest folder.
        tex.mainTexture = UIManager.Instance.GetIcon("contest/" + name);
        tex.MakePixelPerfect();
    }

    public static void SetShopIcon(UITexture tex, string name)
	{
		// The name is looked up under the Item folder.
		tex.mainTexture = UIManager.Instance.GetIcon("Item/" + name);
		tex.MakePixelPerfect();
	}
    /// <summary>
    /// 设置玩家头像
    /// </summary>
    /// <param name="tex"></param>
    /// <param name="role"></param>
    /// <param name="makePixelPerfect"></param>
    public static void SetPlayerIcon(UITexture tex, RoleInfo role, bool makePixelPerfect = true)
	{
		string str = "head/";
		if (role != null)
		{
			if (role.Sex == PlayerSexType.Male)
			{
				str = str + "lrs_ui_icon_touxiangnv";
			}
			else
			{
				str = str + "lrs_ui_icon_touxiangnan";
			}
		}
		else
		{
			str = str + "lrs_ui_icon_touxiangnan";
		}

		tex.mainTexture = UIManager.Instance.GetIcon(str);

        if (makePixelPerfect)
		    tex.MakePixelPerfect();
	}

	public static void SetPlayerFrame(UISprite spr, RoleInfo role)
	{
        // Always sets the same sprite name.
        spr.spriteName = "lrs_ui_taitoutouxiang";
	}

	/// <summary>
	/// Win gets the success texture; every other result gets the failed one.
	/// </summary>
	public static Texture GetResultTitle(EnumGameResult type)
	{
		string str = "result/lrs_ui_failed";
		if (type == EnumGameResult.Win)
		{
			str = "result/lrs_ui_success";
		}
		return UIManager.Instance.GetIcon(str);
	}

	/// <summary>
	/// Identities not listed here, such as Unknown, return an empty string.
	/// </summary>
	public static string GetIdentityName(EnumPlayerIdentity identity)
	{
		string str = string.Empty;
		switch (identity)
		{
			case EnumPlayerIdentity.Cupid:
				str = "lrs_ui_icon_qiubite";
				break;
			case EnumPlayerIdentity.Guard:
				str = "lrs_ui_icon_shouwei";
				break;
			case EnumPlayerIdentity.Hunter:
				str = "lrs_ui_icon_lieren";
				break;
			case EnumPlayerIdentity.Idiot:
				str = "lrs_ui_icon_baichi";
				break;
			case EnumPlayerIdentity.Prophet:
				str = "lrs_ui_icon_xianzhi";
				break;
			case EnumPlayerIdentity.Thief:
				str = "lrs_ui_icon_daozei";
				break;
			case EnumPlayerIdentity.Villager:
				str = "lrs_ui_icon_nongmin";
				break;
			case EnumPlayerIdentity.Witch:
				str = "lrs_ui_icon_nvwu";
				break;
			case EnumPlayerIdentity.Werewolf:
				str = "lrs_ui_icon_langren";
				break;
		}
		return str;
	}

	/// <summary>
	/// Only Lose maps to the failed badge.
	/// </summary>
	public static string GetResultCamp(EnumGameResult res)
	{
		if (res == EnumGameResult.Lose)
		{
			return "lrs_ui_failedjiaobiao";
		}
		 
		return    "lrs_ui_successjiaobiao";
	    
	}

	/// <summary>
	/// This overload takes a camp value: the Werewolf camp gets the failed badge, and every other
	/// value gets the success badge.
	/// </summary>
	public static string GetResultCamp(int res)
	{
		if (res == (int)EnumCampType.Werewolf)
		{
			return "lrs_ui_failedjiaobiao";
		}

		return "lrs_ui_successjiaobiao";

	}

	/// <summary>
	/// An unrecognised reward type is logged as an error and returns an empty string.
	/// </summary>
	public static string GetMoney(int type)
	{
		string str = string.Empty;
		if (type == (int)EnumRewardType.Diamond)
		{
			str = "lrs_ui_icon_zuanshi";
		}
		else if (type == (int)EnumRewardType.Gold)
		{
			str = "lrs_ui_icon_jinbi";
		}
        else if (type == (int)EnumRewardType.SurviveTicket)
        {
            str = "ljm_icon_renminbi";
        }
        else
		{
			GameDebug.LogError("  Money  Type  Error   Type : " + type);
		}

		return str;
	}

	/// <summary>
	/// Casts the int to the display mode. Values other than Fixation and Roll return an empty
	/// string.
	/// </summary>
	public static string GetBulletScreenModel(int type)
	{
		BulletScreenModule.EnumSubShowModel model = (BulletScreenModule.EnumSubShowModel)type;
		string str = string.Empty;
		if (model == BulletScreenModule.EnumSubShowModel.Fixation)
		{
			str = "lrs_ui_dingbudanmu";
		}
		else if (model == BulletScreenModule.EnumSubShowModel.Roll)
		{
			str = "lrs_ui_gundongdanmu";
		}

		return str;
	}
}

/// <summary>
/// 对局结算身份信息
/// </summary>
public class GameIdentityData : IReadJsonData
{
	/// <summary>
	/// 玩家所处位置
	/// </summary>
	public int Index;

	/// <summary>
	/// 玩家死亡存活状态
	/// </summary>
	public int Status;

	/// <summary>
	/// 玩家身份
	/// </summary>
	public EnumPlayerIdentity Identity;

	/// <summary>
	/// 玩家简要信息
	/// </summary>
	public BattlePlayerData BattlePlayerData;

	/// <summary>
	/// Reads identity, seat and status first, then builds the player from the same JSON. It then
	/// overwrites those three fields on the player, so the record matches the settlement values
	/// whatever the constructor read.
	/// </summary>
	public void ReadData(JSONObject data)
	{
		Identity = (EnumPlayerIdentity)Utilities.TryReadJsonInt("identity", data);
		Index = Utilities.TryReadJsonInt("index", data);
		Status = Utilities.TryReadJsonInt("status", data);

		BattlePlayerData = new BattlePlayerData(data);

		BattlePlayerData.SetStatus((EnumPlayerStatus)Status);
		BattlePlayerData.SetPlayerIdentity(Identity);
		BattlePlayerData.ChangePlayerIndex(Index);
	}
}
