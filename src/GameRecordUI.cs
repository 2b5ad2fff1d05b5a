/*
 * Shows the player's list of past games and opens a result screen for any one of them. OnLoad
 * requests the records through GameRecordModule and subscribes to "game_record". When that
 * notification arrives, EventRecordList builds one GameRecordItem per record, newest end time
 * first, and wires each detail button to BtnDetailOnClick with that record. The detail handler
 * rebuilds the player list and the camp to show, then opens the battle result UI. OnRelease
 * removes the subscription.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameRecordUI : BaseUI
{
    public const string PREFAB_RECORD_ITEM = "GameRecordItem";
    public const string PREFAB_RECORD_CAMP_ITEM = "GameRecordCampItem";
    public const string PREFAB_RECORD_CAMP = "GameRecordCamp";
    public const string PREFAB_RECORD_REVIEW = "GameRecordCamp";
    public const string PREFAB_REVIEW_GROUP = "GRReviewGroup";
    public const string PREFAB_REVIEW_GROUP_ITEM = "GRReviewGroupItem";
    public const string PREFAB_REVIEW_GROUP_INFO_ITEM = "GRReviewGroupInfoItem";

    public GameObject BtnClose;
    public UIGrid Grid;
    public UIScrollView View;

    private GameObject _prefabRecord;
    private GameRecordModule _module;

    public override EnumUIType GetUIType()
    {
        return EnumUIType.theGameRecordUI;
    }

    protected override void OnLoad()
    {
        base.OnLoad();
        UIManager.Instance.Set2Top(gameObject);
        // Clicking the blocking backdrop closes this screen through the same path as the close
        // button.
        UIExtraManager.SetUIToMessageBlock(gameObject, EventCloseThis, true, true, 0.8f);
        UIExtraManager.SetButtonEventHandler(BtnClose.gameObject, EnumButtonEvent.OnClick, ButtonOnClick_Close);
        _prefabRecord = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/GameRecordItem") as GameObject;
        _module = ModuleManager.Instance.GetModule<GameRecordModule>();
        _module.SendGetRecord();
        Singleton<MessageController>.Instance.AddNotification("game_record", EventRecordList);
    }

    private void EventRecordList(Notification notify)
    {
        Dictionary<int, RoleHistoryData> records = _module.GetRoleHistory();
        List<RoleHistoryData> listData = new List<RoleHistoryData>();
        foreach (var item in records)
        {
            listData.Add(item.Value);
        }
        // Sorts in descending EndTime order by comparing y against x, so the most recent game gets
        // index 0.
        listData.Sort( (RoleHistoryData x, RoleHistoryData y) => { return y.GameHisData.EndTime.CompareTo(x.GameHisData.EndTime); });
        for (int i = 0; i < listData.Count; i++)
        {
            RoleHistoryData data = listData[i];
            GameObject obj = NGUITools.AddChild(Grid.gameObject, _prefabRecord);
            GameRecordItem item = obj.GetComponent<GameRecordItem>();
            item.SetGameData(data, i);
            UIExtraManager.SetButtonEventHandler(item.BtnDetail.gameObject, EnumButtonEvent.OnClick, BtnDetailOnClick, data);
        }

        {
            // Dragging is enabled only when the rows would overflow the panel. Example: 10 records
            // × 100 cell height = 1000, which is more than an 800-high panel, so dragging is
            // enabled.
            float height = records.Count * Grid.cellHeight;
            if (height > View.panel.height)
            {
                View.disableDragIfFits = false;
            }
            else
            {
                View.disableDragIfFits = true;
            }
            
            Grid.Reposition();
            View.ResetPosition();
        }
        
    }
    
    private void BtnDetailOnClick(ButtonScript obj, object args, object param1, object param2)
    {
        // param1 is the record attached when the button handler was registered in EventRecordList.
        RoleHistoryData data = param1 as RoleHistoryData;
        List<BattlePlayerData> listData = new List<BattlePlayerData>();
        // The camp starts as Villager and changes only when the player's own seat is found.
        EnumCampType camp = EnumCampType.Villager;
        foreach (var item in data.GameHisData.MapIdentities)
        {
            listData.Add(item.Value.BattlePlayerData);
            if (item.Value.BattlePlayerData.IsPlayerSelf)
            {
                // For the player's own seat, a result of 1 passes the player's own camp on. A
                // result of 2 turns a Villager-camp player into Werewolf. Any other result is
                // logged and leaves the default.
                var cur = GameRecordHelp.GetIdentityCamp(item.Value.BattlePlayerData.Identity);
                if (data.GameResult == 1) //1good 2bad
                {
                    camp = cur;
                }
                else if (data.GameResult == 2)
                {
                    if (cur == EnumCampType.Villager)
                    {
                        camp = EnumCampType.Werewolf;
                    }
                    else if (camp == EnumCampType.Werewolf)
                    {
                        camp = EnumCampType.Villager;
                    }
                }
                else
                {
                    GameDebug.LogError("  Result  Error   " + data.GameResult);
                }
            }
        }

        {
            // Passes the camp as an int, then -1, the coin and experience gains, the full player
            // list and the record itself.
            UIManager.Instance.OpenMutexUI(false, true, EnumUIType.theBattleResultUI, (int)camp, -1, data.AddCoin, data.AddExp, listData, data);                
        }
        
    }

    private void ButtonOnClick_Close(ButtonScript obj, object args, object param1, object param2)
    {
        EventCloseThis(obj.gameObject);
    }

    private void EventCloseThis(GameObject go)
    {
        UIManager.Instance.CloseMutexUI(new EnumUIType[] {GetUIType()});
    }

    protected override void OnRelease()
    {
        base.OnRelease();
        Singleton<MessageController>.Instance.RemoveNotification("game_record", EventRecordList);
    }
}
