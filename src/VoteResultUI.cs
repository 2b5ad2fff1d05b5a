/*
 * Vote result window. SetUI stores the vote map, the day stage and the result player index, and
 * OnLoadData passes them to InitUI. InitUI counts votes per target, builds one row per voted
 * target, adds one abstain row for eligible players who did not vote, sets the result text and
 * audio for the stage, and posts a text summary to the room's system chat channel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class VoteResultUI : BaseUI
{
    /// <summary>
    /// 投票结果ScrollView
    /// </summary>
    public UIScrollView View;
    /// <summary>
    /// 投票结果条目Grid
    /// </summary>
    public UIGrid GridList;
    /// <summary>
    ///结果说明
    /// </summary>
    public UILabel LabResult;
    /// <summary>
    /// 确定按钮
    /// </summary>
    public UIButton button_Confirm;
    /// <summary>
    /// 弃票节点
    /// </summary>
    public GameObject ObjAbstainNode;

    private GameObject objVoteItem;
    private GameObject objGiveUpItem;

    private GameModule gameModule;

    /// <summary>
    /// Player index of the result. A value of 0 or less is shown as a tie.
    /// </summary>
    private int _maxVote;
    /// <summary>
    /// Maps each voter's index to the index of the player that voter chose.
    /// </summary>
    private Dictionary<int, int> _mapData;
    private DayTime_Schedule daySchedule = DayTime_Schedule.DAYTIME_COP_1;
    public override EnumUIType GetUIType()
    {
        return EnumUIType.theVoteResultUI;
    }

    protected override void OnLoad()
    {
        RoomUI.CloseOtherUI();

        UIManager.Instance.Set2Top(this.gameObject);
        UIExtraManager.SetUIToMessageBlock(this.gameObject, null, true, true, 0.8f);

        gameModule = ModuleManager.Instance.GetModule<GameModule>();

        UIExtraManager.SetButtonEventHandler(button_Confirm.gameObject, EnumButtonEvent.OnClick, BtnAction_Confirm, null, null);

        objVoteItem = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/VoteResultItem") as GameObject;
        objGiveUpItem = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/VotePlayer_cellItem") as GameObject;
        base.OnLoad();
    }

    protected override void SetUI(params object[] uiParams)
    {
        if (uiParams != null && uiParams.Length > 0)
        {
            // Parameter order is the vote map, then the stage, then the result index. The third is
            // parsed from its string form, so a boxed int or a numeric string both work.
            _mapData = (Dictionary<int, int>)uiParams[0];
            daySchedule = (DayTime_Schedule)uiParams[1];
            _maxVote = int.Parse(uiParams[2].ToString());
        }
        base.SetUI(uiParams);
    }

    protected override void OnLoadData()
    {
        base.OnLoadData();
        InitUI(_mapData);
    }

    void InitUI(Dictionary<int, int> voteResult)
    {
        // In the DAYTIME_VOTE_4 stage the sheriff's vote counts twice. For example, with 1→5, 2→5
        // and sheriff 3→7, dicVoteNum becomes {5:2, 7:2} and dicVote becomes {5:[1,2], 7:[3]}.
        Dictionary<int, int> dicVoteNum = new Dictionary<int, int>();//标号 ：得票
        Dictionary<int, List<int>> dicVote = new Dictionary<int, List<int>>();//得票 ：投票的序号

        #region 初始化头数据
        foreach (var vote in voteResult)
        {
            // Every key added to dicVote is also added to dicVoteNum in the same pass. The chat
            // summary relies on that when it indexes dicVoteNum directly.
            if (dicVoteNum.ContainsKey(vote.Value))
                dicVoteNum[vote.Value]+=1;
            else
                dicVoteNum.Add(vote.Value, 1);//得票数   投票给谁
            if(daySchedule == DayTime_Schedule.DAYTIME_VOTE_4 && vote.Key == gameModule.CopTitleIndex)
            {
                dicVoteNum[vote.Value] += 1;
            }

            List<int> value = new List<int>();
            if (dicVote.ContainsKey(vote.Value))
            {
                value = dicVote[vote.Value];
                value.Add(vote.Key);
                dicVote[vote.Value] = value;
            }
            else
            {
                value.Add(vote.Key);
                dicVote.Add(vote.Value, value);
            }
        }
        #endregion

        #region 抱视图
        int voteNum = 0;
        GameObject item = null;
        VoteResultItem script = null;
        List<int> maxIndex = new List<int>();
        foreach (KeyValuePair<int, List<int>> kvp in dicVote)
        {
            maxIndex.Add(kvp.Key);
        }
        // Despite its name, maxIndex holds the voted target indices sorted from high to low by
        // player number, not by vote count.
        maxIndex.Sort((x, y) => { return y.CompareTo(x); });
        for (int i = 0; i < maxIndex.Count; i++)
        {
            int key = maxIndex[i];
            List<int> value = dicVote[key];
            item = NGUITools.AddChild(GridList.gameObject, objVoteItem);
            script = item.GetComponent<VoteResultItem>();
            if (script != null)
            {
                voteNum = 0;
                if (dicVoteNum.ContainsKey(key))
                    voteNum = dicVoteNum[key];
                    // The row for a target lists its voters and is highlighted when the target
                    // equals _maxVote.
                    BattlePlayerData data = gameModule.GetPlayerDataByIndex(key);
                    bool isSheriff = gameModule.CopTitleIndex == key;
                    script.Init(data, voteNum, _maxVote, value, isSheriff, objGiveUpItem,daySchedule);
                
                    
               
            }
        }
        // Covers the sheriff campaign in which nobody voted but a result exists. One row is added
        // for that player with 0 votes, no voters and the sheriff mark.
        if (daySchedule == DayTime_Schedule.DAYTIME_COP_5 && maxIndex.Count == 0 && _maxVote>0)
        {
            BattlePlayerData data = gameModule.GetPlayerDataByIndex(_maxVote);
            item = NGUITools.AddChild(GridList.gameObject, objVoteItem);
            script = item.GetComponent<VoteResultItem>();
            script.Init(data, voteNum, _maxVote, new List<int>(),true, objGiveUpItem, daySchedule);
        }
        #endregion

        #region 弃票
        BattlePlayerData battlePlayerData = null;
        List<int> abstain = new List<int>();
        for (int i = 0; i < gameModule.BattlePlayers.Count; i++)
        {
            // Players are checked against the stage rules before the abstain test. Only living
            // players who are not keys in the vote map count as abstaining.
            if (daySchedule == DayTime_Schedule.DAYTIME_COP_5)
            {
                //处理竞选警长阶段的弃票（去掉上警玩家）
                battlePlayerData = gameModule.CampaignSheriffList.Find(p=>p.RoleID == gameModule.BattlePlayers[i].RoleID);
                // In the campaign stage, players standing for sheriff and the current sheriff are
                // never listed as abstaining.
                if (battlePlayerData != null || gameModule.CopTitleIndex == gameModule.BattlePlayers[i].Index)
                {
                    continue;
                }
            }
            else if (daySchedule == DayTime_Schedule.DAYTIME_VOTE_4)
            {
                //警长投票额外添加其他上警玩家
                if (gameModule.FirstVoltTargetList.Count > 0 && gameModule.SecondVoltTargetList.Count == 0)
                {
                    //第一次投票，只有第一次投票玩家
                    battlePlayerData = gameModule.FirstVoltTargetList.Find(p => p.RoleID == gameModule.BattlePlayers[i].RoleID);
                    if (battlePlayerData == null)
                    {
                        continue;
                    }
                }
                else if (gameModule.SecondVoltTargetList.Count == gameModule.FirstVoltTargetList.Count)
                {//PK玩家的投票，只有其他玩家才能投票
                    battlePlayerData = gameModule.FirstVoltTargetList.Find(p => p.RoleID == gameModule.BattlePlayers[i].RoleID);
                    if (battlePlayerData == null)
                    {
                        continue;
                    }
                }
                else
                {
                    //第二次投票，排除第二次投票的玩家
                    battlePlayerData = gameModule.SecondVoltTargetList.Find(p => p.RoleID == gameModule.BattlePlayers[i].RoleID);
                    // In a second vote, players in the second target list are left out.
                    if (battlePlayerData != null)
                    {
                        continue;
                    }
                }
            }

            if (!voteResult.ContainsKey(gameModule.BattlePlayers[i].Index) && gameModule.BattlePlayers[i].Status != EnumPlayerStatus.Dead)
            {
                abstain.Add(gameModule.BattlePlayers[i].Index);
            }
        }

        if (daySchedule == DayTime_Schedule.DAYTIME_COP_5)
        {
            if (_maxVote > 0)
            {
                // The second clip id is offset by the winner's index, so winner 3 gives 30007.
                AudioManager.Instance.PlaySystemAudios(30017, 30004 + _maxVote);
                if(maxIndex.Count == 0)
                {
                    LabResult.text = "仅有" + _maxVote + "号玩家上警，自动当选警长 。";
                }
                else
                {
                    LabResult.text = "竞选结果 : " + _maxVote;
                }
            }
            else
            {
                AudioManager.Instance.PlayGameAudio(30018, false);
                LabResult.text = "竞选结果 : 平票";
            }
        }
        else if (daySchedule == DayTime_Schedule.DAYTIME_VOTE_4)
        {
            if (_maxVote > 0)
            {
                AudioManager.Instance.PlaySystemAudios(30019, 30004 + _maxVote);
                LabResult.text = "放逐结果 : " + _maxVote;
            }
            else
            {
                AudioManager.Instance.PlayGameAudio(30018, false);
                LabResult.text = "放逐结果 : 平票";
            }
        }

        if (abstain.Count > 0)
        {
            // The abstain row goes under its own node, not in GridList, and passes -1 for the vote
            // count and result.
            item = NGUITools.AddChild(ObjAbstainNode, objVoteItem);
            script = item.GetComponent<VoteResultItem>();
            script.Init(null, -1, -1, abstain,false, objGiveUpItem, daySchedule);
        }
        #endregion

        GridList.Reposition();
        View.ResetPosition();

        #region 聊天窗显示投票信息
        string tempStr = "投票信息:";
        if (dicVote.Keys.Count > 0)
        {
            // Each target gets a line of the form "N号 （k票）: a号、b号". A line break follows every
            // target except the last, which gets one only when an abstain list comes next. For
            // example, with targets 7 and 5 and abstainer 4 the summary lists 7, then 5, then the
            // abstain line with 4号.
            tempStr += "\n";
            for (int i = 0; i < maxIndex.Count; i++)
            {
                tempStr += maxIndex[i] + "号 （" + dicVoteNum[maxIndex[i]] + "票）: ";
                for (int j = 0; j < dicVote[maxIndex[i]].Count; j++)
                {
                    tempStr += dicVote[maxIndex[i]][j] + "号";
                    if (j == dicVote[maxIndex[i]].Count - 1)
                    {
                        if (i == maxIndex.Count - 1)
                        {
                            if (abstain.Count > 0)
                            {
                                tempStr += "\n";
                            }
                        }
                        else
                            tempStr += "\n";
                    }
                    else
                        tempStr += "、";
                }

            }
            if (abstain.Count > 0)
            {
                tempStr += "弃票 : ";
                for (int i = 0; i < abstain.Count; i++)
                {
                    tempStr += abstain[i] + "号";
                    if (i != abstain.Count - 1)
                        tempStr += "、";
                }
            }

        }
        else
        {
            // With no votes at all, the no-votes notice is posted even if some players abstained.
            tempStr += "无人投票";

        }
        ChatModule.SendMessageToRoom((int)EnumChatChannel.System, tempStr);
        #endregion


    }

    void BtnAction_Confirm(ButtonScript obj, object args, object param1, object param2)
    {
        // Closes this window through the same call SettingUI uses to close itself.
        UIManager.Instance.CloseMutexUI(GetUIType());
    }
}
