/*
 * Contest tab. Start adds the role-info block, loads the reward prefab, wires the start, help and
 * timed-reward buttons, and subscribes to cancel and contest-info notifications. It also sends a
 * contest-info request once the role's exp reaches the opening threshold. CompeteInfo then reads
 * PlayerModule.Instance.Role.ContestData to draw the grade, current and next tier rewards,
 * timed-reward state and stars, and starts a one-second countdown when a wait remains. CenterPanel
 * refreshes the panel or shows the lock, CancelCenterPanel stops the countdown, and OnDestroy
 * removes all three subscriptions.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class CompeteUI : MonoBehaviour
{
    public GameObject ObjLock;
    public GameObject ObjNormal;
    public UIButton BtnStart;
    public UIButton BtnHelp;
    public UITexture TexContest;

    public UILabel LabGrade;
    public UILabel LabOpenLevel;

    // 当前奖励
    public UIGrid GridCurrentRewardNode;
    // 下级奖励
    public UIGrid GridNextRewardNode;

    // 时间奖励
    public GameObject ObjEventTimeReward;
    public GameObject ObjTimeTomorrow;
    public GameObject ObjTimeCurrent;
    public GameObject ObjTimeNext;
    public GameObject ObjTimeGet;
    public GameObject ObjTimePending;
    public UILabel LabTime;
    public GameObject ObjMaxLevel;

    /// <summary>
    /// Stars come in blocks of three per contest type, so types 1 to 5 use indices 0 to 14.
    /// </summary>
    public List<GameObject> ObjStars;

    /// <summary>
    /// Each list is reused by Utilities.SetListData with the Get and Set callbacks below, one list
    /// per grid.
    /// </summary>
    List<CompeteRewardItem> _currentRewardItems = new List<CompeteRewardItem>();
    List<CompeteRewardItem> _nextRewardItems = new List<CompeteRewardItem>();

    GameObject _prefabReward;

    RoleContest _roleContest;

    /// <summary>
    /// Seconds until the timed reward, copied from RewardTime and lowered by TimeCountDown once per
    /// tick.
    /// </summary>
    int _rewardLeftTime;

    void Start()
    {
        GameObject roleInfo = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/RoleInfoItem") as GameObject;
        NGUITools.AddChild(this.gameObject, roleInfo);

        _prefabReward = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/CompeteRewardItem") as GameObject;

        UIExtraManager.SetButtonEventHandler(BtnStart.gameObject, EnumButtonEvent.OnClick, Start_Click);
        UIExtraManager.SetButtonEventHandler(BtnHelp.gameObject, EnumButtonEvent.OnClick, Help_Click);

        UIExtraManager.SetButtonEventHandler(ObjEventTimeReward.gameObject, EnumButtonEvent.OnClick, ObjEventTimeReward_Click);

        Singleton<MessageController>.Instance.AddNotification("game_cancel_compete", CancelMatch);
        Singleton<MessageController>.Instance.AddNotification("game_conpete_info", CompeteInfo);

        // Only unlocked roles send the request here; IsOpenCompete compares role exp with
        // loginInfo.contestExp.
        if (IsOpenCompete())
        {
            GameModule module = ModuleManager.Instance.GetModule<GameModule>();
            if (module != null)
            {
                module.SendCompeteInfo(PlayerModule.Instance.Role.RoleID);
            }
            else
            {
                Debug.LogError("  Is  Null ");
            }
        }
    }


    /// <summary>
    /// 刷新左侧活动信息
    /// </summary>
    public void CenterPanel()
    {
        // Clears the pending flag whenever the panel is centred, locked or not.
        PlayerModule.Instance.ShowPendingCompete = false;

        if (IsOpenCompete())
        {
            Utilities.SetActive(ObjNormal, true);
            Utilities.SetActive(ObjLock, false);

            GameModule module = ModuleManager.Instance.GetModule<GameModule>();
            if (module != null)
            {
                module.SendCompeteInfo(PlayerModule.Instance.Role.RoleID);
            }
            else
            {
                Debug.LogError("  Is  Null ");
            }
        }
        else
        {
            Utilities.SetActive(ObjNormal, false);
            Utilities.SetActive(ObjLock, true);

            // The lock text names the level that GetLevelPrototype returns for the opening exp.
            var levelProto = Utilities.GetLevelPrototype(PlayerModule.Instance.loginInfo.contestExp);
            LabOpenLevel.text = GameLanguageHelp.GetLangCompeteOpenLevel(levelProto.level);
        }
    }

    public void CancelCenterPanel()
    {
        // Only the countdown is stopped; the cancel and info subscriptions stay until OnDestroy.
        Singleton<MessageController>.Instance.RemoveNotification("gametimecount_onesecond", TimeCountDown);
    }

    /// <summary>
    /// 访问竞技信息
    /// </summary>
    /// <param name="notify"></param>
    private void CompeteInfo(Notification notify)
    {
        var data = PlayerModule.Instance.Role.ContestData;

        if (data != null)
        {
            // Kept so the timed-reward click can check counts and state later.
            _roleContest = data;

            ContestPrototype contestData = data.Data;

            LabGrade.text = contestData.Name;

            // 当前奖励
            EnumCompeteRewardState state = EnumCompeteRewardState.Can;

            // 判断奖励是否已经领取过
            if (data.ListState.Contains(data.PrototypeId))
            {
                state = EnumCompeteRewardState.Has;
            }

            List<GameReward> rewards = GameReward.ConverRewards(data.Data.reward);
            List<CompeteRewardData> listCr1 = new List<CompeteRewardData>();
            foreach (GameReward reward in rewards)
            {
                CompeteRewardData crd1 = new CompeteRewardData(reward, state);
                listCr1.Add(crd1);
            }
            // SetListData takes EventGetItemCur to create items and EventSetDataCur to fill them.
            Utilities.SetListData(_currentRewardItems, listCr1, EventGetItemCur, EventSetDataCur);
            GridCurrentRewardNode.Reposition();

            // 预查看奖励
            List<CompeteRewardData> listCr2 = new List<CompeteRewardData>();
            // A positive next id names the following tier. Its rewards are shown with state None,
            // so they get no marker and no click handler; otherwise the max-level marker shows.
            if (contestData.next > 0)
            {
                Utilities.SetActive(ObjMaxLevel, false);
                ContestPrototype nextContestData = PrototypeManager.Instance.GetPrototype<ContestPrototype>(contestData.next);
                List<GameReward> rewards2 = GameReward.ConverRewards(nextContestData.reward);
                foreach (GameReward reward in rewards2)
                {
                    CompeteRewardData crd2 = new CompeteRewardData(reward, EnumCompeteRewardState.None);
                    listCr2.Add(crd2);
                }

                Utilities.SetListData(_nextRewardItems, listCr2, EventGetItemNext, EventSetDataNext);
                GridNextRewardNode.Reposition();
            }
            else
            {
                Utilities.SetActive(ObjMaxLevel, true);
            }

            Utilities.SetListData(_nextRewardItems, listCr2, EventGetItemNext, EventSetDataNext);

            // 时间奖励
            // A countdown left from an earlier notification is stopped, so at most one runs.
            Singleton<MessageController>.Instance.RemoveNotification("gametimecount_onesecond", TimeCountDown);
            // All four timed-reward states are hidden first; the branches below then turn on at
            // most one.
            Utilities.SetActive(ObjTimeCurrent, false);
            Utilities.SetActive(ObjTimeTomorrow, false);
            Utilities.SetActive(ObjTimeGet, false);
            Utilities.SetActive(ObjTimeNext,false);
            // For example, RewardNum 2 of 3 with RewardTime 120 shows the current state and counts
            // down from 120; RewardNum 3 of 3 shows the tomorrow state.
            if (data.RewardNum < data.RewardMaxNum)
            {
                // With no wait left, TimeRewardState 1 means claimable now, 0 shows the next
                // state, and any other value shows none.
                if (data.RewardTime == 0 && data.TimeRewardState == 1)
                {
                    Utilities.SetActive(ObjTimeGet, true);
                }
                if (data.RewardTime == 0 && data.TimeRewardState == 0)
                {
                    Utilities.SetActive(ObjTimeNext, true);
                }

                if (data.RewardTime != 0)
                {
                    Utilities.SetActive(ObjTimeCurrent, true);
                    Singleton<MessageController>.Instance.AddNotification("gametimecount_onesecond", TimeCountDown);
                }

                // Stored even when zero, so a zero here lets ObjEventTimeReward_Click go on to the
                // state check.
                _rewardLeftTime = data.RewardTime;

            }
            else
            {
                Utilities.SetActive(ObjTimeTomorrow, true);
            }

            // 显示星级
            int firstStarIndex = 0;
            int lastStarIndex = 0;
            // Star block: type is capped at 5 and each type owns three slots. Type 2 with Star 2
            // lights indices 3 and 4, and type 7 uses the block starting at 12.
            if (data.Data.type > 5)
            {
                firstStarIndex = 5;
            }
            else
            {
                firstStarIndex = data.Data.type;
            }
            firstStarIndex = (firstStarIndex - 1) * 3;
            lastStarIndex = firstStarIndex + data.Star;

            GameIconNameTools.SetContest(TexContest, data.Data.Icon);
            
            // Stars outside the block are switched off, so only the current type's earned stars
            // show.
            for (int i = 0; i < ObjStars.Count; i++)
            {
                if (i >= firstStarIndex && i < lastStarIndex)
                {
                    Utilities.SetActive(ObjStars[i], true);
                }
                else
                {
                    Utilities.SetActive(ObjStars[i], false);
                }
            }

        }
        else
        {
            GameDebug.LogError("   _roleContest  Is   Null   ");
        }

        // Runs even when the contest data is missing.
        MainUI.GetMainUI().RefreshCompetePending();
    }

    private void EventSetDataCur(CompeteRewardItem arg1, CompeteRewardData arg2)
    {
        arg1.SetCompeteReward(arg2);
    }

    private CompeteRewardItem EventGetItemCur()
    {
        GameObject obj = NGUITools.AddChild(GridCurrentRewardNode.gameObject, _prefabReward);
        return obj.GetComponent<CompeteRewardItem>();
    }

    private CompeteRewardItem EventGetItemNext()
    {
        GameObject obj = NGUITools.AddChild(GridNextRewardNode.gameObject, _prefabReward);
        return obj.GetComponent<CompeteRewardItem>();
    }

    private void EventSetDataNext(CompeteRewardItem arg1, CompeteRewardData arg2)
    {
        arg1.SetCompeteReward(arg2);
    }

    void ObjEventTimeReward_Click(ButtonScript obj, object args, object param1, object param2)
    {
      
        // Nothing can be claimed before the contest info has arrived.
        if (_roleContest == null)
        {
            return;
        }

        // 判断本日是否已经达到可领取奖励上限
        if (_roleContest.RewardNum >= _roleContest.RewardMaxNum)
        {
            UIPanelManager.Instance.OpenMessageTips("今日奖励已经领完", 3f);
            return;
        }

        // 判断已经获得奖励领取时间
        if (_rewardLeftTime > 0)
        {
            UIPanelManager.Instance.OpenMessageTips("未到领取奖励时间", 3f);
            return;
        }

        // 胜利后 服务器发送的领取时间 才可以领取
        if (_roleContest.TimeRewardState != 1)
        {
            UIPanelManager.Instance.OpenMessageTips("胜利后才可以领取", 3f);
            return;
        }

        GameModule module = ModuleManager.Instance.GetModule<GameModule>();
        // Argument 2 claims the timed reward; CompeteRewardItem uses 1 for the tier reward.
        module.SendGetCompeteReward(2);


    }

    /// <summary>
    /// 时间倒计时
    /// </summary>
    /// <param name="notify"></param>
    private void TimeCountDown(Notification notify)
    {
        // Decrements, then shows the new value. From 1, this tick shows 0, and the next tick takes
        // the else branch, drops the subscription and swaps the current state for the next state.
        if (_rewardLeftTime > 0)
        {
            _rewardLeftTime--;
            LabTime.text = Utilities.SecondConvertTime(_rewardLeftTime);
        }
        else
        {
            LabTime.text = Utilities.SecondConvertTime(0);
            Singleton<MessageController>.Instance.RemoveNotification("gametimecount_onesecond", TimeCountDown);
            Utilities.SetActive(ObjTimeNext, true);
            Utilities.SetActive(ObjTimeCurrent, false);
        }
    }

    /// <summary>
    /// 帮助
    /// </summary>
    void Help_Click(ButtonScript obj, object args, object param1, object param2)
    {
    }

    public bool IsOpenCompete()
    {
        // The same test gates both the request in Start and the lock in CenterPanel.
        return PlayerModule.Instance.Role.Exp >= PlayerModule.Instance.loginInfo.contestExp;
    }

    /// <summary>
    /// 开始
    /// </summary>
    void Start_Click(ButtonScript obj, object args, object param1, object param2)
    {
        GameModule module = ModuleManager.Instance.GetModule<GameModule>();
        if (module != null)
        {
            // Sends a compete-game request with argument 0.
            module.SendCompeteGame(0);
        }
    }

    /// <summary>
    /// 取消匹配
    /// </summary>
    /// <param name="notify"></param>
    void CancelMatch(Notification notify)
    {
        // Any non-null content hides the start button, and null shows it again.
        if (notify.Content != null)
        {
            BtnStart.gameObject.SetActive(false);
        }
        else
        {
            BtnStart.gameObject.SetActive(true);
        }
    }

    void OnDestroy()
    {
        Singleton<MessageController>.Instance.RemoveNotification("game_cancel_compete", CancelMatch);
        Singleton<MessageController>.Instance.RemoveNotification("game_conpete_info", CompeteInfo);
        // The countdown subscription is also removed, in case the panel goes away while it is
        // running.
        Singleton<MessageController>.Instance.RemoveNotification("gametimecount_onesecond", TimeCountDown);
    }
}
