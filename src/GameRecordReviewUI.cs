/*
 * Builds a scrolling, day-by-day replay of one finished game's actions. SetUI stores the
 * GameHistoryData passed in when the screen opens, OnLoad loads the group, row and info-item
 * prefabs, and OnLoadData sorts the review entries by day and hands each one to SetGroupData. For
 * each day, SetGroupData creates a night group, then optional sheriff-election and withdrawal
 * groups, then a day group. Each group is stacked directly under the one before it through
 * SetGroupBaseData. Two fields carry state from one day to the next: _lastDay holds the previous
 * day group, and _sheriffIndex holds the current sheriff's seat.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class GameRecordReviewUI : BaseUI
{
    public UIButton BtnClose;
    public UIGrid Grid;
    public UIScrollView View;
    private GameObject _prefabGRGroup;
    private GameObject _prefabGRGroupItem;
    private GameObject _prefabGRGroupInfoItem;
    private GameRecordModule _module;
    private GameHistoryData _data;
    /// <summary>
    /// The day group built by the previous SetGroupData call. It is null before the first day, so
    /// the first night group is placed at the origin.
    /// </summary>
    private GRReviewGroup _lastDay;
    /// <summary>
    /// Seat of the current sheriff, or -1 before any election result has been shown. It persists
    /// across days, so later days can detect a badge transfer or the sheriff's death.
    /// </summary>
    private int _sheriffIndex = -1;

    public override EnumUIType GetUIType()
    {
        return EnumUIType.theGameRecordReviewUI;
    }

    protected override void OnLoad()
    {
        base.OnLoad();
        UIManager.Instance.Set2Top(gameObject);
        UIExtraManager.SetButtonEventHandler(BtnClose.gameObject, EnumButtonEvent.OnClick, ButtonOnClick_Close);

        _prefabGRGroup = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/GRReviewGroup") as GameObject;
        _prefabGRGroupItem = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/GRReviewGroupItem") as GameObject;
        _prefabGRGroupInfoItem = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/GRReviewGroupInfoItem") as GameObject;
        _module = ModuleManager.Instance.GetModule<GameRecordModule>();
    }

    protected override void OnLoadData()
    {
        base.OnLoadData();
        ShowReviewDetail(_data);
    }

    protected override void SetUI(params object[] uiParams)
    {
        base.SetUI(uiParams);
        // Only the first parameter is read. A value that is not a GameHistoryData leaves _data
        // null; that is logged here and makes ShowReviewDetail return without building anything.
        _data = uiParams[0] as GameHistoryData;
        if (_data == null)
        {
            GameDebug.LogError(" SetUI    GameHistoryData   Is  Null ");
        }
    }

    private void ShowReviewDetail(GameHistoryData data)
    {
        if (data == null)
            return;
        List<GameReviewData> detail = data.ListReview;
        // Sorts ListReview in place by ascending day, so the history object's own list is
        // reordered. Days must be processed in order because each group is positioned relative to
        // the group built just before it.
        detail.Sort((GameReviewData x, GameReviewData y) =>
        {
            return x.Day.CompareTo(y.Day);
        });

        for (int i = 0; i < detail.Count; i++)
        {
            SetGroupData(detail[i]);
        }
    }
	
/// <summary>
/// Lays out one day as up to four groups in a fixed order: night actions, sheriff election,
/// withdrawals, then day events. Each SetGroupBaseData call returns the group that anchors the next
/// one, so the order of these calls sets the top-to-bottom layout. Seat numbers in the review data
/// are turned into identities through _data.
/// </summary>
private void SetGroupData(GameReviewData data)
    {
        GRReviewGroup cur = CreateReviewGroup();
        GRReviewGroup last = null;
        cur.name = data.Day + "  Night ";
        string title = string.Empty;
        // Day 1 gets a fixed title; every later day gets its day number formatted into the night
        // title.
        if (data.Day == 1)
        {
            title = "首夜";
        }
        else
        {
            title = Utilities.Format("第{0}天-晚上", data.Day);
        }
        
        // CheckIsValid(int) treats seat values below 1 as "no action", so a ProphetTarget of 0 or
        // -1 skips this row.
        if (CheckIsValid(data.ProphetTarget))
        {

            GameIdentityData identity1 = _data.GetIdentityData(EnumPlayerIdentity.Prophet);
            GameIdentityData identity2 = _data.GetIdentityDataIdx(data.ProphetTarget);
            GRReviewGroupItem item1 = cur.AddChild();
            item1.SetContent(identity1.Identity);
            GRReviewGroupInfoItem item_target = CreateReviewGroupInfoItem(item1);
            item1.SetContent(identity1, "验");
            item_target.SetItemData(identity2);
            // Sets the target's parameter label to the checked player's identity, written after
            // SetItemData has filled the item.
            item_target.LabParam.text = GameLanguageHelp.GetLangIdentitySyn( identity2.Identity);
        }
        
        if (CheckIsValid(data.GuardTarget))
        {

            GameIdentityData identity1 = _data.GetIdentityData(EnumPlayerIdentity.Guard);
            GameIdentityData identity2 = _data.GetIdentityDataIdx(data.GuardTarget);
            GRReviewGroupItem item1 = cur.AddChild();
            item1.SetContent(identity1.Identity);
            item1.SetContent(identity1, "守护");
            GRReviewGroupInfoItem item_target = CreateReviewGroupInfoItem(item1);
            item_target.SetItemData(identity2);
        }
        
        // Each key is a werewolf's seat and its value is the seat that werewolf chose, giving one
        // row per pair. Rows appear in dictionary enumeration order.
        if (CheckIsValid(data.WerewolfTargetMap))
        {
            foreach (var item in data.WerewolfTargetMap)
            {
                GameIdentityData identity1 = _data.GetIdentityDataIdx(item.Key);
                GameIdentityData identity2 = _data.GetIdentityDataIdx(item.Value);
                GRReviewGroupItem item_wolf = cur.AddChild();
                item_wolf.SetContent(identity1, "杀了");
                GRReviewGroupInfoItem item_target = CreateReviewGroupInfoItem(item_wolf);
                item_target.SetItemData(identity2);
            }
        }
        
        if (CheckIsValid(data.WitchHealingTarget))
        {
            GRReviewGroupItem item_witch = cur.AddChild();
            GameIdentityData witch = _data.GetIdentityData(EnumPlayerIdentity.Witch);
            GameIdentityData target = _data.GetIdentityDataIdx(data.WitchHealingTarget);
            item_witch.SetContent(witch, "用解药救");
            GRReviewGroupInfoItem item_target = CreateReviewGroupInfoItem(item_witch);
            item_target.SetItemData(target);
        }
        
        if (CheckIsValid(data.WitchPoisonTarget))
        {
            GRReviewGroupItem item_witch = cur.AddChild();
            GameIdentityData witch = _data.GetIdentityData(EnumPlayerIdentity.Witch);
            GameIdentityData target = _data.GetIdentityDataIdx(data.WitchPoisonTarget);
            item_witch.SetContent(witch, "对");
            GRReviewGroupInfoItem item_target = CreateReviewGroupInfoItem(item_witch);
            item_target.SetItemData(target);
            // The poison row replaces the target's parameter label with fixed text after
            // SetItemData.
            item_target.LabParam.text = "用毒药";
        }

        // Places the night group under the previous day's day group, or at the origin on the first
        // day. The returned group becomes the anchor for the groups built after it today.
        last = SetGroupBaseData(cur, _lastDay, title);

        // The election group is built only when at least one seat ran for sheriff. Its title row,
        // candidates, vote rounds and result all go into this one group.
        if (CheckIsValid(data.RunForTheSheriff))
        {
            GRReviewGroup group = CreateReviewGroup();          
            if (data.RunForTheSheriff.Count > 0)
            {
                var item1 = group.AddChild();
                item1.SetTitle("竞选信息");
            }
            foreach (int item in data.RunForTheSheriff)
            {
                GRReviewGroupItem cur_item = group.AddChild();
                GameIdentityData identity1 = _data.GetIdentityDataIdx(item);
                GRReviewGroupInfoItem item_target = CreateReviewGroupInfoItem(cur_item);
                cur_item.SetContent( "上警" + GameLanguageHelp.GetLangSymbol(EnumSymbolType.Colon));
                item_target.SetItemData(identity1);
            }
            {
                
                // The first-round vote section is always added. An empty first-round map shows the
                // "no one elected in round one" row on its own. When first-round votes exist and a
                // second round also exists, the same row follows the votes.
                GRReviewGroupItem cur_item = group.AddChild();
                cur_item.SetTitle("投票信息:");
                if (CheckIsValid(data.RunForSheriffResult))
                {

                    foreach (var item in data.RunForSheriffResult)
                    {
                        GRReviewGroupItem item_vote = group.AddChild();
                        GameIdentityData identity1 = _data.GetIdentityDataIdx(item.Key);
                        GameIdentityData identity2 = _data.GetIdentityDataIdx(item.Value);
                        GRReviewGroupInfoItem item_target = CreateReviewGroupInfoItem(item_vote);
                        item_vote.SetContent(identity1, "投了");
                        item_target.SetItemData(identity2);
                    }

                    if (CheckIsValid(data.RunForSheriffResultAgain))
                    {
                        GRReviewGroupItem item_tie = group.AddChild();
                        item_tie.SetContent("第一轮无人当选");
                    }
                }
                else
                {
                    GRReviewGroupItem item_tie = group.AddChild();
                    item_tie.SetContent("第一轮无人当选");
                }

                // The second-round votes get their own title row and are listed in the same
                // voter-to-target form.
                if (CheckIsValid(data.RunForSheriffResultAgain))
                {
                    GRReviewGroupItem item1 = group.AddChild();
                    item1.SetTitle("投票信息结果:");
                    foreach (var item in data.RunForSheriffResultAgain)
                    {
                        GRReviewGroupItem item_vote = group.AddChild();
                        GameIdentityData identity1 = _data.GetIdentityDataIdx(item.Key);
                        GameIdentityData identity2 = _data.GetIdentityDataIdx(item.Value);
                        GRReviewGroupInfoItem item_target = CreateReviewGroupInfoItem(item_vote);
                        item_vote.SetContent(identity1, "投了");
                        item_target.SetItemData(identity2);
                    }
                }

                if (CheckIsValid(data.SheriffPosition))
                {
                    GRReviewGroupItem item1 = group.AddChild();
                    item1.SetTitle("竞选结果:");
                    GRReviewGroupItem item_sheriff = group.AddChild();
                    // The first entry in SheriffPosition is the elected sheriff, and it seeds
                    // _sheriffIndex for the transfer check further down.
                    int index = data.SheriffPosition[0];
                    GameIdentityData identity2 = _data.GetIdentityDataIdx(index);
                    item_sheriff.SetContent("玩家");
                    GRReviewGroupInfoItem item_target = CreateReviewGroupInfoItem(item_sheriff);
                    item_target.SetItemData(identity2);
                    item_target.LabParam.text = "当选警长";
                    _sheriffIndex = index;
                }
                else
                {
                    // With no SheriffPosition entries, _sheriffIndex keeps whatever value earlier
                    // days left in it.
                    GRReviewGroupItem item1 = group.AddChild();
                    item1.SetContent("无人当选，本局没有警长");
                }
                
                // The election group is stacked under the night group because last still holds the
                // night group at this point.
                last = SetGroupBaseData(group, last, "竞选警长");
            }
            
        }
        
        // One row per seat in QuitTheElection. The group is placed under whichever group last
        // currently holds: the election group if one was built, otherwise the night group.
        if (CheckIsValid(data.QuitTheElection))
        {
            GRReviewGroup group = CreateReviewGroup();
            foreach (int item in data.QuitTheElection)
            {
                GRReviewGroupItem cur_item = group.AddChild();
                GameIdentityData identity = _data.GetIdentityDataIdx(item);
                GRReviewGroupInfoItem item_target = CreateReviewGroupInfoItem(cur_item);
                cur_item.SetContent( "玩家");
                item_target.SetItemData(identity);
                item_target.LabParam.text = "退水";
            }
            
            last = SetGroupBaseData(group, last, "退水信息");
        }
        
        
        {
            // The day group is always created, even when every section below is empty, because it
            // becomes _lastDay and anchors the next day's night group.
            GRReviewGroup group = CreateReviewGroup();
            if (CheckIsValid(data.DeathList))
            {
                GRReviewGroupItem cur_item = group.AddChild();
                cur_item.SetTitle("死亡信息:");
                foreach (int item in data.DeathList)
                {
                    GRReviewGroupItem cur_item1 = group.AddChild();
                    GameIdentityData identity = _data.GetIdentityDataIdx(item);
                    GRReviewGroupInfoItem item_target = CreateReviewGroupInfoItem(cur_item1);
                    cur_item1.SetContent( "玩家");
                    item_target.SetItemData(identity);
                    item_target.LabParam.text = "死亡";
                }
            }
            
            // check records whether the hunter voted in the exile vote, meaning the hunter's seat
            // is a key of VoteMap. If check is true, the hunter's shot is listed before the vote
            // results. Otherwise the block further down lists it after the exiled player. Exactly
            // one of the two blocks adds the hunter row.
            bool check = false;
            if (CheckIsValid(data.HunterTarget))
            {
                GameIdentityData identity = _data.GetIdentityData(EnumPlayerIdentity.Hunter);
                GameIdentityData identity2 = _data.GetIdentityDataIdx(data.HunterTarget);
                if (CheckIsValid(data.VoteMap) && data.VoteMap.ContainsKey(identity.Index))
                {
                    check = true;
                }
                if (check)
                {
                    GRReviewGroupItem item_cur = group.AddChild();
                    GRReviewGroupInfoItem item_target = CreateReviewGroupInfoItem(item_cur);
                    item_cur.SetContent(identity, "带走");
                    item_target.SetItemData(identity2);
                }
            }

            if (CheckIsValid(data.WerewolfSuicide))
            {
                GRReviewGroupItem item_cur = group.AddChild();
                GameIdentityData identity = _data.GetIdentityDataIdx(data.WerewolfSuicide);
                GRReviewGroupInfoItem item_target = CreateReviewGroupInfoItem(item_cur);
                // Self-destruct uses the same identity as both actor and target, with a fixed
                // label written after SetItemData.
                item_cur.SetContent(identity, string.Empty);
                item_target.SetItemData(identity);
                item_target.LabParam.text = "自爆";
            }

            if (CheckIsValid(data.VoteMap))
            {
                GRReviewGroupItem item_cur1 = group.AddChild();
                item_cur1.SetTitle("放逐投票结果:");
                item_cur1.SetContent(string.Empty);
                foreach (var item in data.VoteMap)
                {
                    GRReviewGroupItem item_vote = group.AddChild();
                    GameIdentityData identity1 = _data.GetIdentityDataIdx(item.Key);
                    GameIdentityData identity2 = _data.GetIdentityDataIdx(item.Value);
                    GRReviewGroupInfoItem item_target = CreateReviewGroupInfoItem(item_vote);
                    item_vote.SetContent(identity1, "投了");
                    item_target.SetItemData(identity2);
                }
            }
            
            // The second exile round reuses the same title and row format as the first round.
            if (CheckIsValid(data.VoteMapAgain))
            {
                GRReviewGroupItem item_cur1 = group.AddChild();
                item_cur1.SetTitle("放逐投票结果:");
                foreach (var item in data.VoteMapAgain)
                {
                    GRReviewGroupItem item_vote = group.AddChild();
                    GameIdentityData identity1 = _data.GetIdentityDataIdx(item.Key);
                    GameIdentityData identity2 = _data.GetIdentityDataIdx(item.Value);
                    GRReviewGroupInfoItem item_target = CreateReviewGroupInfoItem(item_vote);
                    item_vote.SetContent(identity1, "投了");
                    item_target.SetItemData(identity2);
                }
            }
            
            // VoteTarget is the seat that the exile vote removed.
            if (CheckIsValid(data.VoteTarget))
            {
                GRReviewGroupItem item_cur = group.AddChild();
                GameIdentityData identity = _data.GetIdentityDataIdx(data.VoteTarget);
                GRReviewGroupInfoItem item_target = CreateReviewGroupInfoItem(item_cur);
                item_cur.SetContent("投票离场");
                item_target.SetItemData(identity);
            }

            if (!check && CheckIsValid(data.HunterTarget))
            {
                GRReviewGroupItem item_cur = group.AddChild();
                GameIdentityData identity = _data.GetIdentityData(EnumPlayerIdentity.Hunter);
                GameIdentityData identity2 = _data.GetIdentityDataIdx(data.HunterTarget);
                GRReviewGroupInfoItem item_target = CreateReviewGroupInfoItem(item_cur);
                item_cur.SetContent(identity, "带走");
                item_target.SetItemData(identity2);
            }
            
            // More than one SheriffPosition entry means the badge moved, and the last entry is the
            // current holder. Example: entries [4, 7] with _sheriffIndex 4 show seat 7 as the new
            // sheriff and set _sheriffIndex to 7. If the last entry equals _sheriffIndex, nothing
            // is added.
            if (CheckIsValid(data.SheriffPosition) && data.SheriffPosition.Count != 1)
            {
                int index = data.SheriffPosition[data.SheriffPosition.Count - 1];
                if (_sheriffIndex != index)
                {
                    {
                        var item1 = group.AddChild();
                        item1.SetTitle("警徽转移:");
                    }
                    GRReviewGroupItem item_sheriff = group.AddChild();
                    GameIdentityData identity2 = _data.GetIdentityDataIdx(index);
                    GRReviewGroupInfoItem item_target = CreateReviewGroupInfoItem(item_sheriff);
                    item_sheriff.SetContent( "玩家");
                    item_target.SetItemData(identity2, "成为警长");
                    _sheriffIndex = index;
                }
            }
            // Adds a "badge torn up" row for the stored sheriff when CheckSheriff finds that the
            // sheriff left play today.
            if (CheckSheriff(data))
            {
                GRReviewGroupItem item_sheriff = group.AddChild();
                GameIdentityData identity2 = _data.GetIdentityDataIdx(_sheriffIndex);
                GRReviewGroupInfoItem item_target = CreateReviewGroupInfoItem(item_sheriff);
                item_sheriff.SetContent(GetIndex(identity2));
                item_target.SetItemData(identity2, "撕毁警徽");
            }
            
            // Titles the day group with its day number and keeps it as _lastDay, so the next day's
            // night group starts below it.
            last = SetGroupBaseData(group, last, Utilities.Format("第{0}天-白天", data.Day));
            _lastDay = group;
        }
        
    }
    /// <summary>
    /// Returns true only when a sheriff exists (_sheriffIndex above 0), this day has no
    /// SheriffPosition entries, and the sheriff was shot by the hunter, voted out, or appears in
    /// DeathList. Example: _sheriffIndex 5, no SheriffPosition entries and DeathList [2, 5] gives
    /// true. Any day with a SheriffPosition entry returns false.
    /// </summary>
    private bool CheckSheriff(GameReviewData data)
    {
        if (_sheriffIndex > 0 && !CheckIsValid(data.SheriffPosition))
        {
            if (CheckIsValid(data.HunterTarget) && data.HunterTarget == _sheriffIndex)
            {
                return true;
            }
        
            if (CheckIsValid(data.VoteTarget) && data.VoteTarget == _sheriffIndex)
            {
                return true;
            }
            
            if (CheckIsValid(data.DeathList))
            {
                foreach (int item in data.DeathList)
                {
                    if (item == _sheriffIndex)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Formats a bare seat label.
    /// </summary>
    public static string GetIndex(int index)
    {
        return Utilities.Format("{0}号",index);
    }
    
    /// <summary>
    /// Formats a seat label followed by the localized identity name in brackets.
    /// </summary>
    public static string GetIndex(int index, EnumPlayerIdentity identity)
    {
        return Utilities.Format("{0}号[{1}]",index,GameLanguageHelp.GetLangIdentity(identity));
    }
    
    public static string GetIndex(GameIdentityData data)
    {
        return GetIndex(data.Index, data.Identity);
    }

    /// <summary>
    /// Places cur directly under next by subtracting next's Height from next's local y, or at the
    /// origin when next is null. Example: next at y = -300 with Height 200 puts cur at y = -500.
    /// Only the anchor's height matters here, and cur is returned so callers can chain it as the
    /// next anchor.
    /// </summary>
    private GRReviewGroup SetGroupBaseData(GRReviewGroup cur, GRReviewGroup next, string title)
    {
        if (next != null)
        {
            cur.transform.localPosition = new Vector3(0, next.transform.localPosition.y - next.Height);
        }
        else
        {
            cur.transform.localPosition = Vector3.zero;
        }
        cur.Reposition();
        cur.LabTitle.text = title;
        return cur;
    }

    private GRReviewGroup GetReviewGroup(GRReviewGroup gr)
    {
        if (gr == null)
        {
            gr = CreateReviewGroup();
        }

        return gr;
    }
    /// <summary>
    /// Creates a new group as a child of Grid and gives it the row prefab, so its AddChild can
    /// spawn rows.
    /// </summary>
    private GRReviewGroup CreateReviewGroup()
    {
        GameObject obj = NGUITools.AddChild(Grid.gameObject, _prefabGRGroup);
        GRReviewGroup group = obj.GetComponent<GRReviewGroup>();
        group.InitialPrefab(_prefabGRGroupItem);
        return group;
    }
    
    /// <summary>
    /// Info items are created under the row's ObjInfoNode, so each target display becomes a child
    /// of its row.
    /// </summary>
    private GRReviewGroupInfoItem CreateReviewGroupInfoItem(GRReviewGroupItem parent)
    {
        GameObject obj = NGUITools.AddChild(parent.ObjInfoNode, _prefabGRGroupInfoItem);
        return obj.GetComponent<GRReviewGroupInfoItem>();
    }

    /// <summary>
    /// Null and empty lists both count as absent.
    /// </summary>
    private bool CheckIsValid(List<int> obj)
    {
        if (obj == null || obj.Count == 0)
        {
            return false;
        }

        return true;
    }
    private bool CheckIsValid(Dictionary<int,int> obj)
    {
        if (obj == null || obj.Count == 0)
        {
            return false;
        }

        return true;
    }
    
    /// <summary>
    /// Values below 1 count as absent, so seat 0 and negative defaults both read as "no action".
    /// </summary>
    private bool CheckIsValid(int value)
    {
        if (value < 1)
        {
            return false;
        }

        return true;
    }

    private void ButtonOnClick_Close(ButtonScript obj, object args, object param1, object param2)
    {
        UIManager.Instance.CloseMutexUI(new EnumUIType[] {GetUIType()});
    }
}
