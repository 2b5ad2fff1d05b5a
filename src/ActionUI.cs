/*
 * Drives the modal panel where a player picks a target for a night role or a daytime action. SetUI
 * stores the NightAction or DayTimeAction in actionIndex, activates the matching ActionParam panel
 * and spawns one item per candidate through LoadPlayersItem. LoadPlayersItem wires each item's
 * toggle to a handler that carries the action code and the player's Index. Seer, witch, guard,
 * hunter and badge-handover clicks only record a target, which BtnAction_Confirm later sends,
 * while wolf and vote clicks send to GameModule at once. The runtime type of actionIndex decides
 * the night or day path in Confirm, Close and the wolf refresh.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One action panel set up in the Inspector. actionType is the key that SetActionParamObjActive
/// matches, grid_PlayerList takes the candidate items, and grid_DieList, where present, takes the
/// witch's wolf-victim item or the wolf partners.
/// </summary>
[System.Serializable]
public class ActionParam
{
    public ActionParamEnum actionType;
    public GameObject obj_Main;
    public UIGrid grid_PlayerList;
	public UIGrid grid_DieList;
}

public class ActionUI : BaseUI 
{
    #region Public Widget
    public UIButton button_Confirm;
    public UIButton button_Cancel;
    public UILabel label_ActionName;
    public UILabel label_ActionTime;
    public ActionParam[] act_Params;
    #endregion Public Widget

    #region Parame Item
    /// <summary>
    /// Filled in OnLoad and picked as item prefabs by InitNightActionUI and InitDayTimeActionUI,
    /// which also read gameModule, so SetUI relies on OnLoad having run first.
    /// </summary>
    GameObject wolfObjItem;
    GameObject seerObjItem;
    GameObject voltObjItem;
    GameObject witchObjItem;
    GameObject hunterObjItem;
    GameObject sheriffHandoverObjItem;
    GameObject sheriffVoteObjItem;
	GameObject guardObjItem;
    #endregion Parame Item

    #region Action Index
    /// <summary>
    /// Chosen player Index per role, with 0 meaning nothing is selected. The toggle handlers write
    /// these and BtnAction_Confirm reads them. witchAction holds the night action code of the
    /// chosen potion, not a player.
    /// </summary>
    int seerIndex;
    int witchAction;
    int witchTargetIndex;
    int sheriffHandoverIndex;
    int hunterIndex;
    int wolfIndex;
    int guardIndex;
    /// <summary>
    /// Holds the boxed NightAction or DayTimeAction from SetUI. Until then it is a boxed int, so
    /// every typeof check against the two enums fails.
    /// </summary>
    object actionIndex = 0;
    #endregion Action Index

    #region Module
    GameModule gameModule;
    ChatModule chatModule;
    #endregion Module

    /// <summary>
    /// Last second written to the countdown label, so the label is rewritten only when the
    /// whole-second value changes.
    /// </summary>
    int _tempTime;

    /// <summary>
    /// Spawned items keyed by player Index, which RefreshWolfSelectTarget uses to find a target's
    /// item. A repeated Index overwrites the earlier entry, and only the wolf branch clears the map
    /// before loading.
    /// </summary>
    Dictionary<int, ActionItemBase> actionItemList = new Dictionary<int, ActionItemBase>();

    public override EnumUIType GetUIType()
    {
        return EnumUIType.theActionUI;
    }

    /// <summary>
    /// The type check is exact, so only a NightAction or DayTimeAction in the first slot builds a
    /// list. The night branch returns before base.SetUI, while the day branch and any other input
    /// fall through to it.
    /// </summary>
    protected override void SetUI(params object[] uiParams)
    {
        if (uiParams != null && uiParams.Length > 0)
        {
            if (typeof(NightAction) == uiParams[0].GetType()) 
            {
                actionIndex = (NightAction)uiParams[0];
                InitNightActionUI((NightAction)uiParams[0]);
                return;
            }
            else if (typeof(DayTimeAction) == uiParams[0].GetType()) 
            {
                actionIndex = (DayTimeAction)uiParams[0];
                InitDayTimeActionUI((DayTimeAction)uiParams[0]);
            }
        }
        base.SetUI(uiParams);
    }

    protected override void OnLoad()
    {
        RoomUI.CloseOtherUI();

        // Tapping the blocking layer outside the panel goes to BtnAction_Close, which takes the
        // same path as Cancel.
        UIExtraManager.SetUIToMessageBlock(gameObject, BtnAction_Close);
        UIManager.Instance.Set2Top(gameObject);

        gameModule = ModuleManager.Instance.GetModule<GameModule>();
        chatModule = ModuleManager.Instance.GetModule<ChatModule>();

        UIExtraManager.SetButtonEventHandler(button_Confirm.gameObject, EnumButtonEvent.OnClick, BtnAction_Confirm, null, null);
        UIExtraManager.SetButtonEventHandler(button_Cancel.gameObject, EnumButtonEvent.OnClick, ButtonCancel_Click, null, null);

        wolfObjItem = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/werewolfAction_players_cellItem") as GameObject;
        seerObjItem = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/SeerAction_players_cellItem")       as GameObject;
        voltObjItem = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/witchAction_players_cellItem")      as GameObject;

        // The witch, hunter, sheriff and guard items all reuse the prefab loaded for the vote
        // list.
        witchObjItem        = voltObjItem;
        hunterObjItem       = voltObjItem;
        sheriffVoteObjItem  = voltObjItem;
        sheriffHandoverObjItem = voltObjItem;
		guardObjItem        = voltObjItem;

        // Listeners receive false here on load and true from OnRelease, so the flag tells them
        // whether the panel is closed.
        Singleton<MessageController>.Instance.SendNotification("actionui_closed", this, false);
        // Subscribed here and removed in OnRelease, so wolf selection updates reach this panel
        // only while it is loaded.
        Singleton<MessageController>.Instance.AddNotification("RefreshWolfSelectTarget", RefreshWolfSelectTarget);

        base.OnLoad();
    }

    /// <summary>
    /// Notification param 0 is the key of the item to mark, and param 1 is the index to show on it.
    /// Param 1 is first stripped from every wolf item, so it appears on at most one. For example,
    /// params (5, 2) remove 2 from all items and then show 2 on player 5's item.
    /// </summary>
    void RefreshWolfSelectTarget(Notification notify)
    {
        if ((typeof(NightAction)) == actionIndex.GetType())
        {
            int fromIndex = notify.GetParam<int>(0);
            int toIndex = notify.GetParam<int>(1);
            foreach (KeyValuePair<int, ActionItemBase> item in actionItemList)
            {
                if (item.Value != null && (item.Value is ActionWolfItem))
                {
                    (item.Value as ActionWolfItem).RemoveIndex(toIndex);
                }
            }

            if (actionItemList[fromIndex] != null && (actionItemList[fromIndex] is ActionWolfItem))
            {
                (actionItemList[fromIndex] as ActionWolfItem).AddIndex(toIndex);
            }
        }
    }

    #region NightUI Item View

    void InitNightActionUI(NightAction nightAct)
    {
        GameObject itemPrefeb = null;
        List<BattlePlayerData> dataList = new List<BattlePlayerData>();
        ActionParamEnum actionType = ActionParamEnum.ActionParamEnum_None;

        // The seer lists living players other than self, and the wolves list living
        // non-werewolves. Both witch codes list living players other than self and other than the
        // wolf's target, matched on RoleID. The guard lists every living player, self included.
        switch (nightAct)
        {
            case NightAction.NIGHT_TYPE_1:
                itemPrefeb = seerObjItem;
                actionType = ActionParamEnum.ActionParamEnum_Seer;
                for (int i = 0; i < gameModule.BattlePlayers.Count; i++)
                {
                    if (gameModule.BattlePlayers[i].Status != EnumPlayerStatus.Dead && gameModule.BattlePlayers[i].IsPlayerSelf == false) 
                    {
                        dataList.Add(gameModule.BattlePlayers[i]);
                    }
                }
                label_ActionName.text = "预言家行动";
                break;
            case NightAction.NIGHT_TYPE_2:
                // Only the wolf branch empties the map, since RefreshWolfSelectTarget looks wolf
                // items up in it.
                actionItemList.Clear();
                itemPrefeb = wolfObjItem;
                actionType = ActionParamEnum.ActionParamEnum_Wolf;
                for (int i = 0; i < gameModule.BattlePlayers.Count; i++)
                {
                    if (gameModule.BattlePlayers[i].Status != EnumPlayerStatus.Dead && 
                        gameModule.BattlePlayers[i].Identity != EnumPlayerIdentity.Werewolf)
                    {
                        dataList.Add(gameModule.BattlePlayers[i]);
                    }
                }
                label_ActionName.text = "狼人行动";
                break;
            case NightAction.NIGHT_TYPE_3:
			case NightAction.NIGHT_TYPE_4:
                itemPrefeb = witchObjItem;
                actionType = ActionParamEnum.ActionParamEnum_Witch;
                for (int i = 0; i < gameModule.BattlePlayers.Count; i++)
                {
                    if (gameModule.BattlePlayers[i].IsPlayerSelf == false && 
                        gameModule.BattlePlayers[i].RoleID != gameModule.WolfTarget &&
						gameModule.BattlePlayers[i].Status != EnumPlayerStatus.Dead)
                    {
                        dataList.Add(gameModule.BattlePlayers[i]);
                    }
                }
                label_ActionName.text = "女巫行动";
                break;
			case NightAction.NIGHT_TYPE_7:
				itemPrefeb = guardObjItem;
				actionType= ActionParamEnum.ActionParamEnum_Guard;
				for (int i = 0; i < gameModule.BattlePlayers.Count; i++)
				{
                    if (gameModule.BattlePlayers[i].Status != EnumPlayerStatus.Dead)
                    {
                        dataList.Add(gameModule.BattlePlayers[i]);
                    }
				}
				label_ActionName.text = "守卫行动";
				break;
            default:break;
        }

        // StartCoroutine runs LoadPlayersItem synchronously up to its first yield, so every item
        // already exists when the next lines run; only the grid reposition waits for the end of
        // the frame.
        ActionParam _param = SetActionParamObjActive(actionType);
        StartCoroutine(LoadPlayersItem(_param.grid_PlayerList, _param.actionType, itemPrefeb, dataList));

        // For the first witch code with a nonzero wolf target, one extra item for the victim goes
        // into the die list. Its toggle carries NIGHT_TYPE_3 while the candidates carry
        // NIGHT_TYPE_4, so witchAction records which of the two was picked. Its event state is
        // false once the antidote has been used.
        if (NightAction.NIGHT_TYPE_3 == nightAct && gameModule.WolfTarget != 0 && _param.grid_DieList != null)
        {
            GameObject go = NGUITools.AddChild(_param.grid_DieList.gameObject, itemPrefeb);
            ActionWitchItem item = go.GetComponent<ActionWitchItem>();
            item.SetEventState(!gameModule.IsYetUseAntidote);
            if (item != null) 
            {
                BattlePlayerData playerInfo = gameModule.GetBattlePlayerInfo(gameModule.WolfTarget);
				if (playerInfo != null)
                {
					item.SetPlayerItemInfo(playerInfo);
					// param2 is the victim's Index, which BtnAction_WitchAction stores as
					// witchTargetIndex.
					UIExtraManager.SetButtonEventHandler(item.toggle_Self.gameObject, EnumButtonEvent.OnClick, BtnAction_WitchAction, (int)NightAction.NIGHT_TYPE_3, playerInfo.Index);
                }
            }

            _param.grid_DieList.Reposition();
        }
        else if (NightAction.NIGHT_TYPE_2 == nightAct)
        {
            // The list can be reused because the candidate loop has already consumed it. Partner
            // items, which are living players whose Index is in PartnerList, go to the die list
            // and are wired to BtnAction_WolfAction like the targets.
            dataList.Clear();
            for (int i = 0; i < gameModule.BattlePlayers.Count; i++) 
            {
                BattlePlayerData player = gameModule.BattlePlayers[i];
                if (gameModule.PartnerList.Contains(player.Index)
                    && player.Status != EnumPlayerStatus.Dead) 
                {
                    dataList.Add(player);
                }
            }
            StartCoroutine(LoadPlayersItem(_param.grid_DieList, _param.actionType, itemPrefeb, dataList));
        }
    }

    #endregion NightUI Item View

    #region DayTime View

    void InitDayTimeActionUI(DayTimeAction dayTimeAct)
    {
        GameObject itemPrefeb = null;
        List<BattlePlayerData> dataList = new List<BattlePlayerData>();
        ActionParamEnum actionType = ActionParamEnum.ActionParamEnum_None;

        // Exile votes use the first-round list only while it has entries and the second-round list
        // is empty. For example, 4 first-round and 0 second-round entries give the first list, and
        // once the second list has 2 entries it is used instead. These are GameModule's own lists,
        // which LoadPlayersItem then sorts in place.
        switch (dayTimeAct)
        {
            case DayTimeAction.DAYTIME_TYPE_22:
                itemPrefeb = voltObjItem;
                actionType = ActionParamEnum.ActionParamEnum_Volt;

                if (gameModule.FirstVoltTargetList.Count > 0 && gameModule.SecondVoltTargetList.Count <= 0)
                {
                    dataList = gameModule.FirstVoltTargetList;
                }
                else
                {
                    dataList = gameModule.SecondVoltTargetList;
                }
                label_ActionName.text = "放逐投票";
                break;

            case DayTimeAction.DAYTIME_TYPE_23:
                itemPrefeb = sheriffHandoverObjItem;
                actionType = ActionParamEnum.ActionParamEnum_SheriffHandover;
                // The hunter's shot below uses the same rule: living players other than self.
                for (int i = 0; i < gameModule.BattlePlayers.Count; i++)
                {
                    if (gameModule.BattlePlayers[i].IsPlayerSelf == false && gameModule.BattlePlayers[i].Status != EnumPlayerStatus.Dead)
                    {
                        dataList.Add(gameModule.BattlePlayers[i]);
                    }
                }
                label_ActionName.text = "移交警徽";
                break;

            case DayTimeAction.DAYTIME_TYPE_21:
                itemPrefeb = hunterObjItem;
                actionType = ActionParamEnum.ActionParamEnum_Hunter;
                for (int i = 0; i < gameModule.BattlePlayers.Count; i++)
                {
                    if (gameModule.BattlePlayers[i].IsPlayerSelf == false && gameModule.BattlePlayers[i].Status != EnumPlayerStatus.Dead)
                    {
                        dataList.Add(gameModule.BattlePlayers[i]);
                    }
                }
                label_ActionName.text = "猎人行动";
                break;

            case DayTimeAction.DAYTIME_TYPE_3:
                itemPrefeb = sheriffVoteObjItem;
                actionType = ActionParamEnum.ActionParamEnum_SheriffVote;

                dataList = gameModule.CurCampaignSheriffList;
                label_ActionName.text = "警长投票";
                break;

            default: break;
        }

        ActionParam _param = SetActionParamObjActive(actionType);
        StartCoroutine(LoadPlayersItem(_param.grid_PlayerList, _param.actionType, itemPrefeb, dataList));
    }

    #endregion DayTime View

    /// <summary>
    /// Activates only the panel that matches and hides all the others. Returns null for None or no
    /// match, and callers then throw when they read grid_PlayerList.
    /// </summary>
    ActionParam SetActionParamObjActive(ActionParamEnum paramType)
    {
        ActionParam param = null;
        if (act_Params == null || paramType == ActionParamEnum.ActionParamEnum_None)
        {
            return param;
        }

        // Every panel is visited, so the previously active panel is hidden. If two panels share a
        // type, both are shown and the last one is returned.
        for (int i = 0; i < act_Params.Length; i++)
        {
            if (act_Params[i].actionType == paramType)
            {
                param = act_Params[i];
                Utilities.SetActive(act_Params[i].obj_Main, true);
            }
            else
            {
                Utilities.SetActive(act_Params[i].obj_Main, false);
            }
        }

        return param;
    }

    /// <summary>
    /// 加载各个动作目标项
    /// </summary>
    IEnumerator LoadPlayersItem(UIGrid gridList, ActionParamEnum actionType, GameObject itemPrefeb, List<BattlePlayerData> playerList)
    {
        // A null grid, such as a panel without grid_DieList, or an empty list spawns nothing.
        if (gridList == null || playerList == null || playerList.Count <= 0)
        {
            yield break;
        }

        // Items are spawned in ascending Index order, so Indexes 7, 2, 5 appear as 2, 5, 7.
        playerList.Sort((BattlePlayerData x, BattlePlayerData y) => {
            return x.Index.CompareTo(y.Index);
        });

        GameObject playerItem = null;
        ActionItemBase actionBaseItem = null;
		for (int i = 0; i < playerList.Count; i++)
		{
            playerItem = NGUITools.AddChild(gridList.gameObject, itemPrefeb);
            actionBaseItem = playerItem.GetComponent<ActionItemBase>();
            // An item without ActionItemBase stays in the grid but gets no handler and no map
            // entry.
            if (actionBaseItem == null) 
            {
                continue;
            }

            if (actionItemList.ContainsKey(playerList[i].Index))
            {
                actionItemList[playerList[i].Index] = actionBaseItem;
            }
            else 
            {
                actionItemList.Add(playerList[i].Index, actionBaseItem);
            }

            actionBaseItem.SetPlayerItemInfo(playerList[i]);
            // Each handler receives the action code as param1 and the player's Index as param2.
            // Night codes are boxed as int and day codes as DayTimeAction, matching the casts in
            // BtnAction_WolfAction and BtnAction_Volt. Sheriff votes reuse BtnAction_Volt, so they
            // are sent on click like exile votes.
            switch (actionType)
            {
                case ActionParamEnum.ActionParamEnum_Witch:
                    // These candidates are poison targets, and their event state is false once the
                    // poison has been used.
                    actionBaseItem.SetEventState(!gameModule.IsYetUsePoison);
                    UIExtraManager.SetButtonEventHandler(actionBaseItem.toggle_Self.gameObject, EnumButtonEvent.OnClick, BtnAction_WitchAction, (int)NightAction.NIGHT_TYPE_4, playerList[i].Index);
                    break;
                case ActionParamEnum.ActionParamEnum_Wolf:
                    UIExtraManager.SetButtonEventHandler(actionBaseItem.toggle_Self.gameObject, EnumButtonEvent.OnClick, BtnAction_WolfAction, (int)NightAction.NIGHT_TYPE_2, playerList[i].Index);
                    break;
                case ActionParamEnum.ActionParamEnum_Volt:
                    UIExtraManager.SetButtonEventHandler(actionBaseItem.toggle_Self.gameObject, EnumButtonEvent.OnClick, BtnAction_Volt, DayTimeAction.DAYTIME_TYPE_22, playerList[i].Index);
                    break;
                case ActionParamEnum.ActionParamEnum_Seer:
                    UIExtraManager.SetButtonEventHandler(actionBaseItem.toggle_Self.gameObject, EnumButtonEvent.OnClick, BtnAction_Seer, (int)NightAction.NIGHT_TYPE_1, playerList[i].Index);
                    break;
                case ActionParamEnum.ActionParamEnum_SheriffHandover:
                    UIExtraManager.SetButtonEventHandler(actionBaseItem.toggle_Self.gameObject, EnumButtonEvent.OnClick, BtnAction_SheriffHandover, DayTimeAction.DAYTIME_TYPE_23, playerList[i].Index);
                    break;
                case ActionParamEnum.ActionParamEnum_SheriffVote:
                    UIExtraManager.SetButtonEventHandler(actionBaseItem.toggle_Self.gameObject, EnumButtonEvent.OnClick, BtnAction_Volt, DayTimeAction.DAYTIME_TYPE_3, playerList[i].Index);
                    break;
                case ActionParamEnum.ActionParamEnum_Hunter:
                    UIExtraManager.SetButtonEventHandler(actionBaseItem.toggle_Self.gameObject, EnumButtonEvent.OnClick, BtnAction_Hunter, DayTimeAction.DAYTIME_TYPE_21, playerList[i].Index);
                    break;
                case ActionParamEnum.ActionParamEnum_Guard:
				UIExtraManager.SetButtonEventHandler(actionBaseItem.toggle_Self.gameObject, EnumButtonEvent.OnClick, BtnAction_Guard, (int)NightAction.NIGHT_TYPE_7, playerList[i].Index);
				break;
                default: break;

            }
		}
		// Reposition runs once, at the end of the frame in which all items were added.
		yield return new WaitForEndOfFrame();
		gridList.Reposition();
    }

    /// <summary>
    /// 女巫的表演
    /// </summary>
    void BtnAction_WitchAction(ButtonScript obj, object args, object param1, object param2)
    {
        UIToggle toggle = obj.GetComponent<UIToggle>();
        // Unchecking sets both fields to 0, which BtnAction_Confirm treats as no witch action.
        witchAction = (toggle.value == false) ? 0 : (int)param1;
        witchTargetIndex = (toggle.value == false) ? 0 : (int)param2;
    }

    /// <summary>
    /// 请求交接警徽
    /// </summary>
    void BtnAction_SheriffHandover(ButtonScript obj, object args, object param1, object param2)
    {
        UIToggle toggle = obj.GetComponent<UIToggle>();
        // Unchecking gives 0, and BtnAction_Confirm then sends DAYTIME_TYPE_24 instead of a
        // handover target.
        sheriffHandoverIndex = (toggle.value == false) ? 0 : (int)param2;
    }

    /// <summary>
    /// 预言家预言
    /// </summary>
    void BtnAction_Seer(ButtonScript obj, object args, object param1, object param2)
    {
        UIToggle toggle = obj.GetComponent<UIToggle>();
        seerIndex = (toggle.value == false) ? 0 : (int)param2;
    }

    /// <summary>
    /// 猎人枪击
    /// </summary>
    void BtnAction_Hunter(ButtonScript obj, object args, object param1, object param2)
    {
        UIToggle toggle = obj.GetComponent<UIToggle>();
        hunterIndex = (toggle.value == false) ? 0 : (int)param2;
    }

    /// <summary>
    /// 狼人击杀
    /// </summary>
    void BtnAction_WolfAction(ButtonScript obj, object args, object param1, object param2)
    {
        if (gameModule != null)
        {
            // Each click sends at once without reading the toggle. wolfIndex only records that a
            // target was clicked, so Confirm can stop an empty confirm.
            wolfIndex = (int)param2;
            gameModule.SendNightAction((int)param1, (int)param2);
        }
    }

	/// <summary>
	/// 守卫守卫
	/// </summary>
	void BtnAction_Guard(ButtonScript obj, object args, object param1, object param2)
	{
		UIToggle toggle = obj.GetComponent<UIToggle>();
		guardIndex = (toggle.value == false) ? 0 : (int)param2;
	}

    /// <summary>
    /// 放逐投票
    /// </summary>
    void BtnAction_Volt(ButtonScript obj, object args, object param1, object param2)
    {
        if (gameModule != null)
        {
            // Votes go out on every click, and Confirm sends nothing more for exile or sheriff
            // votes.
            gameModule.SendDayTimeAction((DayTimeAction)param1, (int)param2);
        }
    }

    /// <summary>
    /// 关闭ActionUI
    /// </summary>
    void BtnAction_Close(GameObject go)
    {
        Close();
    }

    /// <summary>
    /// 确认执行
    /// </summary>
    void BtnAction_Confirm(ButtonScript obj, object args, object param1, object param2)
    {
        if (gameModule == null)
        {
            return;
        }

        // The night branch picks its action by the player's own identity. Witch, seer and guard
        // send only when a target is chosen and otherwise close without sending, and seer and
        // guard send actionIndex's numeric code. A werewolf with no click stays open with a
        // three-second tip, while one who clicked just closes because the kill was already sent.
        if (typeof(NightAction) == actionIndex.GetType())
        {
            if (gameModule.SelfIdentity == EnumPlayerIdentity.Witch && witchTargetIndex != 0)
            {
                gameModule.SendNightAction(witchAction, witchTargetIndex);
            }
            else if (gameModule.SelfIdentity == EnumPlayerIdentity.Prophet && seerIndex != 0)
            {
                gameModule.SendNightAction((int)actionIndex, seerIndex);
            }
			else if (gameModule.SelfIdentity == EnumPlayerIdentity.Guard && guardIndex != 0)
			{
				gameModule.SendNightAction((int)actionIndex, guardIndex);
			}
            else if (gameModule.SelfIdentity == EnumPlayerIdentity.Werewolf)
            {
                if (wolfIndex == 0)
                {
                    UIPanelManager.Instance.OpenMessageTips("请选择要猎杀的目标", 3.0f);
                    return;
                }
            }
            UIManager.Instance.CloseMutexUI(GetUIType());
        }
        else if (typeof(DayTimeAction) == actionIndex.GetType())
        {
            // The hunter sends only with a target. Badge handover sends the target, or
            // DAYTIME_TYPE_24 when none is chosen. Other day actions were sent on click, so they
            // only close here.
            switch ((DayTimeAction)actionIndex)
            {
                case DayTimeAction.DAYTIME_TYPE_21:
                    if (hunterIndex != 0)
                    {
                        gameModule.SendDayTimeAction(DayTimeAction.DAYTIME_TYPE_21, hunterIndex);
                    }
                    break;
                case DayTimeAction.DAYTIME_TYPE_23:
                    if (sheriffHandoverIndex != 0)
                    {
                        gameModule.SendDayTimeAction(DayTimeAction.DAYTIME_TYPE_23, sheriffHandoverIndex);
                    }
                    else
                    {
                        gameModule.SendDayTimeAction(DayTimeAction.DAYTIME_TYPE_24);
                    }
                    break;
            }

            UIManager.Instance.CloseMutexUI(GetUIType());
        }
    }

    /// <summary>
    /// 倒计时
    /// </summary>
    protected override void OnUpdate(float deltaTime)
    {
        // Whole seconds remaining, so 75 s remaining shows as 75.
        // Negative values are not displayed, so the label freezes at 0.
        int dTime = (int)(gameModule.ActionEndTime - System.DateTime.UtcNow).TotalSeconds;
        // _tempTime starts at 0, so a panel opened with exactly 0 s left never writes the label.
        if (_tempTime != dTime && dTime > -1)
        {
            label_ActionTime.text = dTime + "s";
            _tempTime = dTime;
        }
    }

    /// <summary>
    /// 取消
    /// </summary>
    void ButtonCancel_Click(ButtonScript obj, object args, object param1, object param2)
    {
        Close();
    }

    /// <summary>
    /// For badge handover, leaving through Cancel or the outside tap sends DAYTIME_TYPE_24, just as
    /// Confirm does when no target is chosen. Here the panel is only deactivated, whereas Confirm
    /// closes it through UIManager.
    /// </summary>
    void Close()
    {
        if (typeof(DayTimeAction) == actionIndex.GetType())
        {
            if ((DayTimeAction)actionIndex == DayTimeAction.DAYTIME_TYPE_23)
            {
                gameModule.SendDayTimeAction(DayTimeAction.DAYTIME_TYPE_24);
            }
        }

        gameObject.SetActive(false);
    }

    protected override void OnRelease()
    {
        // Pairs with OnLoad: listeners get the closed flag as true, and the wolf refresh
        // subscription is dropped.
        Singleton<MessageController>.Instance.SendNotification("actionui_closed", this, true);
        Singleton<MessageController>.Instance.RemoveNotification("RefreshWolfSelectTarget", RefreshWolfSelectTarget);
        base.OnRelease();
    }
}
