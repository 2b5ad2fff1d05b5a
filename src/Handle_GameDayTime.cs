/*
 * Applies a day-phase update from the server: it reads the optional fields of the event and writes
 * the day, action end time, sheriff seat, campaign list and speaking order into GameModule. It
 * then switches on the schedule value to open or close panels, post system chat, play audio clips
 * and start a speaker's voice turn. All parsing runs first, so every case of the switch sees the
 * values already stored for this message. A second switch afterwards turns voice off with -1
 * arguments for every schedule except the four speaking stages, which have just called
 * VoiceOperate with real values.
 */
using SocketIO;
using System;
using System.Collections.Generic;

/// <summary>
/// 新一轮DayTimmer数据更新
/// </summary>
public class Handle_GameDayTime : MessageHandleBase
{
    public override void HandleMessage(SocketIOEvent callback)
    {
        JSONObject res = callback.data;

        GameModule gameModule = ModuleManager.Instance.GetModule<GameModule>();
        VoiceModule voiceModule = ModuleManager.Instance.GetModule<VoiceModule>();

        // The schedule defaults to -1 when absent and is cast to DayTime_Schedule further down;
        // the vote result branch and both switches key on it.
        int schedule = -1;
        if (res.HasField("schedule"))
        {
            res.GetField(ref schedule, "schedule");
        }

        int day = -1;
        if (res.GetField("day"))
        {
            res.GetField(ref day, "day");
        }

        int night = -1;
        if (res.HasField("night"))
        {
            res.GetField(ref night, "night");
        }

        // Day info is set only when both day and night arrived; night is a flag where 1 means
        // true, so day 2 with night 0 calls SetGameDayInfo(2, false).
        if (day != -1 && night != -1)
        {
            gameModule.SetGameDayInfo(day, night == 1);
        }

        // When the time field is missing, time stays 0, and that 0 is still passed to the refresh
        // notification and to VoiceOperate in the speaking cases.
        int time = 0;
        //目前使用时间为服务器时间
        if (res.GetField("time"))
        {
            res.GetField(ref time, "time");
            gameModule.SetActionEndTime(time);
        }

        int action = 0;
        if (res.GetField("action"))
        {
            res.GetField(ref action, "action");
        }

        // maxTime and current are consumed only by the speaking cases (COP_3, DIE_3, VOTE_2,
        // VOTE_5), which pass them to VoiceOperate and build chat lines and audio ids from
        // current.
        int maxTime = 0;
        if (res.GetField("maxTime"))
        {
            res.GetField(ref maxTime, "maxTime");
        }

        int current = 0;
        if (res.GetField("current"))
        {
            res.GetField(ref current, "current");
        }

        // The copTitle seat is kept in sheriff even when gameModule is null, because the campaign
        // result branch below shows it and names it in chat; 0 there gives the no-sheriff line.
        int sheriff = 0;
        if (res.GetField("copTitle"))
        {
            res.GetField(ref sheriff, "copTitle");

            if (gameModule != null)
            {
                gameModule.SetCopTitle(sheriff);
            }
        }

        // voteMax is the exiled seat shown with the exile vote result; 0 produces the
        // nobody-exiled chat line.
        int voteTo = 0;
        if (res.GetField("voteMax"))
        {
            res.GetField(ref voteTo, "voteMax");
        }
        // The cast happens before the vote block because that block already branches on the
        // schedule.
        DayTime_Schedule ds = (DayTime_Schedule)schedule;
        //特殊状态下的Vote字段
        if (res.GetField("vote"))
        {
            // votes maps each voter's seat to the seat they voted for, so {"3":"7"} becomes 3 to
            // 7. int.Parse throws on non-numeric text, which ends the handler before any later
            // step runs.
            Dictionary<int, int> votes = new Dictionary<int, int>();
            Dictionary<string, string> dic = res.GetField("vote").ToDictionary();
            foreach (KeyValuePair<string, string> item in dic)
            {
                int voter = int.Parse(item.Key);
                int voted = int.Parse(item.Value);
                votes.Add(voter, voted);
            }
            // Votes are displayed only for the campaign result (COP_5) and the exile result
            // (VOTE_4); the third panel argument is the winning seat, the sheriff or the exiled
            // seat respectively. Other schedules parse the votes and drop them.
            if (ds == DayTime_Schedule.DAYTIME_COP_5)//竞选警长流程投票结果界面表现
            {
                UIManager.Instance.OpenMutexUI(false, EnumUIType.theVoteResultUI, new object[] {votes,ds,sheriff});
                if (sheriff != 0)
                {
                    ChatModule.SendMessageToRoom((int)EnumChatChannel.System, sheriff + "号当选警长");
                }
                else
                {
                    ChatModule.SendMessageToRoom((int)EnumChatChannel.System, "本轮没有警长");
                }
            }
            else if (ds == DayTime_Schedule.DAYTIME_VOTE_4)//流放流程投票结果界面表现
            {
                UIManager.Instance.OpenMutexUI(false, EnumUIType.theVoteResultUI, new object[] {votes,ds,voteTo });
                if (voteTo != 0)
                {
                    ChatModule.SendMessageToRoom((int)EnumChatChannel.System, voteTo + "号被放逐");
                }
                else
                {
                    ChatModule.SendMessageToRoom((int)EnumChatChannel.System, "本轮无人被放逐");
                }
            }
        }

        // Electors are stored in GameModule when the field is present, and this local list is
        // reused by the COP_2 case to announce the candidates; without the field that case
        // announces nothing.
        List<int> elecors = new List<int>();
        if (res.GetField("elector"))
        {
            JSONObject joElecors = res.GetField("elector");
            for (int i = 0; i < joElecors.Count; i++)
            {
                elecors.Add((int)joElecors[i].n);
            }
            if (gameModule != null)
            {
                gameModule.SetCampaignList(elecors);
            }
        }

        // Dead seats are read only by the DIE_1 case, which announces them.
        List<int> dies = new List<int>();
        if (res.HasField("die"))
        {
            JSONObject joDies = res.GetField("die");
            for (int i = 0; i < joDies.Count; i++)
            {
                dies.Add((int)joDies[i].n);
            }
        }

        bool hasOrder = false;
        List<int> orders = new List<int>();
        // The order array becomes the mic order on every schedule, and in VOTE_3 also the vote
        // list. The COP_4, DIE_3, VOTE_3 and VOTE_5 cases replace this mic order again further
        // down.
        if (res.HasField("order"))
        {
            JSONObject joOrders = res.GetField("order");
            for (int i = 0; i < joOrders.Count; i++)
            {
                orders.Add((int)joOrders[i].n);
            }
            if (ds == DayTime_Schedule.DAYTIME_VOTE_3)
            {
                gameModule.SetVoltList(orders);
            }
            gameModule.SetMicOrder(orders);
            hasOrder = true;
        }

        // Sent for every schedule, before the stage-specific work, with the action end time as the
        // only extra argument.
        Singleton<MessageController>.Instance.SendNotification("refresh_copactionstatus", this, ds, new object[] { time });

        switch (ds)
        {
            // Starting the day sends wolfaction_update with true; Handle_GameDayTimeAction sends
            // false for a confirmed wolf action.
            case DayTime_Schedule.DAYTIME_COP_0://白天开始
                Singleton<MessageController>.Instance.SendNotification("begin_day", this, ds);
                Singleton<MessageController>.Instance.SendNotification("wolfaction_update", this, true);
                break;

            case DayTime_Schedule.DAYTIME_COP_1://开始竞选警长
                Singleton<MessageController>.Instance.SendNotification("begin_cop", this, ds);
                // The campaign action box opens only when RoomModule.CanUseRoom() is true; the
                // action panel is closed either way.
                if (gameModule != null && RoomModule.Instance.CanUseRoom())
                {
                    //显示竞选警长的Action面板
                    gameModule.CampaignSheriffBox(time);
                }
                UIManager.Instance.CloseMutexUI(EnumUIType.theActionUI);
                break;

            // The candidate announcement is skipped when this message brought no elector field or
            // an empty one.
            case DayTime_Schedule.DAYTIME_COP_2://竞选警长流程(UITalk显示警长竞选者结果)
                UIManager.Instance.CloseMutexUI(EnumUIType.theInCopUI);
                UIManager.Instance.CloseMutexUI(EnumUIType.theVoteResultUI);
                if (elecors.Count > 0)
                {
                    string name = string.Empty;
                    // Sorting ascending lists candidates by seat, so electors [7, 2, 5] give
                    // "2号,5号,7号". A seat with no player record adds no name but still gets its
                    // separator.
                    elecors.Sort((x, y) =>
                    {
                        return x.CompareTo(y);
                    }); 
                    // i runs from 1 so that the separator test i != Count leaves no trailing
                    // comma.
                    for (int i = 1; i <= elecors.Count; i++)
                    {
                        BattlePlayerData player = gameModule.GetPlayerDataByIndex(elecors[i - 1]);
                        if (player != null)
                        {
                            name += player.Index + "号";
                        }
                        
                        if (i != elecors.Count)
                            name += ",";
                    }

                    UIPanelManager.Instance.OpenTopUI(200, -2000, EnumUIType.theSuperTipsUI, new object[] { "上警玩家:" + name, "lrs_ui_jingzhang" });
                    ChatModule.SendMessageToRoom((int)EnumChatChannel.System, "上警玩家:" + name);
                    //通知上警玩家集合变化
                    Singleton<MessageController>.Instance.SendNotification("PlayerElectorStatusChange",this, elecors);
                }
                break;
            case DayTime_Schedule.DAYTIME_COP_3://竞选警长具体发言流程
                // VoiceOperate receives the speaker seat with the end time and maxTime. The first
                // audio id is offset from the seat, so seat 3 plays 30007 then 30003. The
                // campaignsheriff flag set true here is set false again by COP_4 and COP_5.
                voiceModule.VoiceOperate(current, time, maxTime);
                ChatModule.SendMessageToRoom((int)EnumChatChannel.System, current + "号开始上警发言");
                AudioManager.Instance.PlaySystemAudios(new int[] { current + 30004, 30003 });
                Singleton<MessageController>.Instance.SendNotification("campaignsheriff", this, true);
                break;
            case DayTime_Schedule.DAYTIME_COP_4://竞选警长发言最后阶段，显示警长面板
                Singleton<MessageController>.Instance.SendNotification("campaignsheriff", this, false);
                if (gameModule != null)
                {
                    // The sheriff panel opens only for a local player who is found in
                    // BattlePlayers by RoleID, is not dead and is not in the campaign list, and
                    // only when CanUseRoom() allows it; otherwise a debug line is logged. Nothing
                    // runs if the campaign list is null or empty.
                    if (gameModule.CampaignSheriffList != null && gameModule.CampaignSheriffList.Count > 0)
                    {
                        PlayerModule playerModule = ModuleManager.Instance.GetModule<PlayerModule>();
                        BattlePlayerData selfCampaignData = gameModule.CampaignSheriffList.Find(p => p.RoleID == playerModule.Role.RoleID);
                        BattlePlayerData selfData = gameModule.BattlePlayers.Find(p => p.RoleID == playerModule.Role.RoleID);
                        if (selfCampaignData == null && selfData != null && selfData.Status != EnumPlayerStatus.Dead)
                        {
                            if (RoomModule.Instance.CanUseRoom())
                            {
                                UIManager.Instance.OpenMutexUI(false, EnumUIType.theActionUI, new object[] { DayTimeAction.DAYTIME_TYPE_3 });
                            }
                            else
                            {
                                GameDebug.Log("旁观禁止使用");
                            }
                        }
                    }
                    
                    //重置MicOrder
                    gameModule.SetMicOrder(new List<int>());
                }
                break;

            case DayTime_Schedule.DAYTIME_COP_5://竞选警长结果阶段
                // The campaign result stage tears down the campaign UI: the action panel and
                // message box close, the campaignsheriff flag goes false, and an empty elector
                // list is broadcast.
                UIManager.Instance.CloseMutexUI(EnumUIType.theActionUI);
                UIPanelManager.Instance.CloseMessageBox(true);
                Singleton<MessageController>.Instance.SendNotification("campaignsheriff", this, false);
                //让竞选警长的玩家头像退下
                Singleton<MessageController>.Instance.SendNotification("PlayerElectorStatusChange", this, new List<int>());
                break;
            case DayTime_Schedule.DAYTIME_DIE_1:
                // Before the death announcement, DIE_1 resets the value stored by the NIGHT_TYPE_5
                // branch of Handle_GameNightAction to 0 and clears the vote and campaign lists.
                if (gameModule != null)
                {
                    //清除死亡数据
                    gameModule.SetWolfTarget(0);
                    gameModule.SetVoltList(null);
                    gameModule.SetCampaignList(null);
                }
                //亡灵播报
                Singleton<MessageController>.Instance.SendNotification("begin_vote", this, ds);
                UIPanelManager.Instance.CloseMessageBox(true);
                UIManager.Instance.CloseMutexUI(EnumUIType.theVoteResultUI);
                string deadIndex = string.Empty;
                // count is the last index, so dies [3, 8] give "3,8"; with no deaths count is -1
                // and the loop does not run.
                int count = dies.Count - 1;
                for (int i = 0; i < dies.Count; i++)
                {
                    deadIndex = deadIndex + string.Empty + dies[i];
                    if (i != count)
                        deadIndex += ",";
                }
                // No deaths means a peaceful night: that announcement goes to the System channel
                // with its own audio, while a death list goes to the Talk channel.
                if (dies.Count <= 0)//平安夜
                {
                    UIPanelManager.Instance.OpenTopUI(200, -2000, EnumUIType.theSuperTipsUI, new object[] { "昨晚是平安夜", "Siwang" });
                    ChatModule.SendMessageToRoom((int)EnumChatChannel.System, "昨晚是平安夜");
                    AudioManager.Instance.PlaySystemAudios(new int[] { 30029, 30033 });
                    AudioManager.Instance.PlayGameAudio(32018);
                }
                else
                {
                    UIPanelManager.Instance.OpenTopUI(200, -2000, EnumUIType.theSuperTipsUI, new object[] { "昨晚死亡玩家:" + deadIndex + "号", "Siwang" });
                    ChatModule.SendMessageToRoom((int)EnumChatChannel.Talk, "昨晚死亡玩家:" + deadIndex + "号");
                    // The audio sequence is two fixed clip ids followed by one seat-offset id per
                    // death, so dies [3, 8] give {30029, 30032, 30007, 30012}.
                    int[] deadSystemTalk = new int[dies.Count + 2];
                    for (int i = 0; i < dies.Count; i++)
                    {
                        deadSystemTalk[i + 2] = dies[i] + 30004;
                    }

                    deadSystemTalk[0] = 30029;
                    deadSystemTalk[1] = 30032;
                    AudioManager.Instance.PlaySystemAudios(deadSystemTalk);
                    AudioManager.Instance.PlayGameAudio(32018);
                }
                break;
            // Only a local Hunter gets the DAYTIME_TYPE_21 action panel; the audio clip plays on
            // every client.
            case DayTime_Schedule.DAYTIME_DIE_2:
                if (gameModule != null)
                {
                    if (gameModule.SelfIdentity == EnumPlayerIdentity.Hunter)
                    {
                        UIManager.Instance.OpenMutexUI(false, EnumUIType.theActionUI, new object[] { DayTimeAction.DAYTIME_TYPE_21 });
                    }
                }
                AudioManager.Instance.PlayGameAudio(30001);
                break;
            case DayTime_Schedule.DAYTIME_DIE_3:
                // The last-words speaker becomes the only mic holder before the voice turn starts.
                gameModule.SetMicOrder(new List<int> { current });
                voiceModule.VoiceOperate(current, time, maxTime);
                ChatModule.SendMessageToRoom((int)EnumChatChannel.System, current + "号开始死亡遗言");
                AudioManager.Instance.PlaySystemAudios(new int[] { current + 30004, 30002 });
                break;
            case DayTime_Schedule.DAYTIME_DIE_4:
                // The badge hand-over panel opens only when a sheriff seat is set and that seat
                // belongs to the local player.
                if (gameModule != null && gameModule.CopTitleIndex != 0)
                {
                    BattlePlayerData copTitlePlayer = gameModule.BattlePlayers.Find(p => p.Index == gameModule.CopTitleIndex);
                    if (copTitlePlayer != null && copTitlePlayer.IsPlayerSelf)
                    {
                        //打开警长选择移交玩家的界面
                        UIManager.Instance.OpenMutexUI(false, EnumUIType.theActionUI, new object[] { DayTimeAction.DAYTIME_TYPE_23 });
                    }
                }
                break;
            case DayTime_Schedule.DAYTIME_VOTE_1://开始投票
                UIManager.Instance.CloseMutexUI(EnumUIType.theActionUI);
                break;
            case DayTime_Schedule.DAYTIME_VOTE_2:
                // VOTE_2 is an exile speaking turn: it closes the vote result panel and starts the
                // speaker's voice turn like COP_3, without a chat line.
                UIManager.Instance.CloseMutexUI(EnumUIType.theVoteResultUI);
                voiceModule.VoiceOperate(current, time, maxTime);
                AudioManager.Instance.PlaySystemAudios(new int[] { current + 30004, 30003 });
                break;
            case DayTime_Schedule.DAYTIME_VOTE_3://流放PK发言
                if (gameModule != null)
                {
                    PlayerModule playerModule = ModuleManager.Instance.GetModule<PlayerModule>();
                    BattlePlayerData selfData = gameModule.BattlePlayers.Find(p => p.RoleID == playerModule.Role.RoleID);
                    if (selfData != null && selfData.Status != EnumPlayerStatus.Dead && RoomModule.Instance.CanUseRoom())
                    {
                        // For an alive local player allowed by CanUseRoom(), the DAYTIME_TYPE_22
                        // panel opens in three cases: the first vote list is non-empty and the
                        // second empty; both lists have the same count, including both empty; or
                        // the player is absent from the second list. It stays closed only when the
                        // second list differs in count from the first and contains the player.
                        if (gameModule.FirstVoltTargetList.Count > 0 && gameModule.SecondVoltTargetList.Count <= 0)
                        {
                            UIManager.Instance.OpenMutexUI(false, EnumUIType.theActionUI, new object[] { DayTimeAction.DAYTIME_TYPE_22 });
                        }
                        else if (gameModule.SecondVoltTargetList.Count == gameModule.FirstVoltTargetList.Count)
                        {
                            UIManager.Instance.OpenMutexUI(false, EnumUIType.theActionUI, new object[] { DayTimeAction.DAYTIME_TYPE_22 });
                        }
                        else
                        {
                            BattlePlayerData data = gameModule.SecondVoltTargetList.Find(p => p.RoleID == playerModule.Role.RoleID);
                            if (data == null)
                            {
                                UIManager.Instance.OpenMutexUI(false, EnumUIType.theActionUI, new object[] { DayTimeAction.DAYTIME_TYPE_22 });
                            }
                        }
                    }
                }
                gameModule.SetMicOrder(new List<int>());
                break;
            case DayTime_Schedule.DAYTIME_VOTE_4:
                UIManager.Instance.CloseMutexUI(EnumUIType.theActionUI);
                break;
            case DayTime_Schedule.DAYTIME_VOTE_5:
                UIManager.Instance.CloseMutexUI(EnumUIType.theVoteResultUI);
                // Same flow as DIE_3, for the exiled player's last words, after closing the vote
                // result panel.
                gameModule.SetMicOrder(new List<int> { current });
                voiceModule.VoiceOperate(current, time, maxTime);
                ChatModule.SendMessageToRoom((int)EnumChatChannel.System, current + "号开始放逐死亡遗言");
                AudioManager.Instance.PlaySystemAudios(new int[] { current + 30004, 30002 });
                break;
            case DayTime_Schedule.DAYTIME_VOTE_6:
                if (gameModule != null)
                {
                    // Hunter panel as in DIE_2, without the audio clip.
                    if (gameModule.SelfIdentity == EnumPlayerIdentity.Hunter)
                    {
                        UIManager.Instance.OpenMutexUI(false, EnumUIType.theActionUI, new object[] { DayTimeAction.DAYTIME_TYPE_21 });
                    }
                }
                break;
            case DayTime_Schedule.DAYTIME_VOTE_7:
                // Same badge hand-over check as DIE_4, for the exile stage.
                if (gameModule != null && gameModule.CopTitleIndex != 0)
                {
                    BattlePlayerData voltedCopTitlePlayer = gameModule.BattlePlayers.Find(p => p.Index == gameModule.CopTitleIndex);
                    if (voltedCopTitlePlayer != null && voltedCopTitlePlayer.IsPlayerSelf)
                    {
                        //打开警长选择移交玩家的界面
                        UIManager.Instance.OpenMutexUI(false, EnumUIType.theActionUI, new object[] { DayTimeAction.DAYTIME_TYPE_23 });
                    }
                }
                break;
        }

        // Every schedule outside the four speaking stages calls VoiceOperate with -1 for seat,
        // time and maxTime. Only those four stages keep the values they passed in the first
        // switch.
        switch (ds)
        {
            case DayTime_Schedule.DAYTIME_COP_3:
            case DayTime_Schedule.DAYTIME_DIE_3:
            case DayTime_Schedule.DAYTIME_VOTE_2:
            case DayTime_Schedule.DAYTIME_VOTE_5:
                break;
            default:
                voiceModule.VoiceOperate(-1, -1, -1);
                break;
        }
    }
}
