/*
 * The detail screen for one recorded game. SetUI takes a RoleHistoryData from uiParams[0] and
 * looks up its game history through the module loaded in OnLoad, so OnLoad must have run first.
 * OnLoadData splits the game's identities into villager and werewolf maps and builds one camp
 * block for each, labelled as the winning or losing side. Once both blocks exist, the losing block
 * and the divider line are placed below the winning one. The review button opens the review screen
 * with the same game history.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameRecordDetailUI : BaseUI
{
    public UIButton BtnClose;
    public GameObject ObjCampNode;
    public GameObject ObjLine;
    public UIButton BtnReview;

    GameObject _prefabCamp;
    GameObject _prefabCampItem;

    GameRecordCamp _campWin;
    GameRecordCamp _campLose;

    GameRecordModule _module;
    RoleHistoryData _data;
    GameHistoryData _dataGameHistory;


    public override EnumUIType GetUIType()
    {
        return EnumUIType.none;
    }

    protected override void OnLoad()
    {
        base.OnLoad();
        UIManager.Instance.Set2Top(gameObject);
        UIExtraManager.SetButtonEventHandler(BtnClose.gameObject, EnumButtonEvent.OnClick, ButtonOnClick_Close);
        UIExtraManager.SetButtonEventHandler(BtnReview.gameObject, EnumButtonEvent.OnClick, ButtonOnClick_Review);

        _prefabCamp = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/GameRecordCamp") as GameObject;
        _prefabCampItem = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/GameRecordCampItem") as GameObject;
        _module = ModuleManager.Instance.GetModule<GameRecordModule>();
    }

    protected override void OnLoadData()
    {
        base.OnLoadData();
        SetItemData(_data, _dataGameHistory);
    }

    protected override void SetUI(params object[] uiParams)
    {
        base.SetUI(uiParams);
        // Any value that is not a RoleHistoryData leaves both fields null, so SetItemData returns
        // without building anything.
        _data = uiParams[0] as RoleHistoryData;
        if (_data != null)
        {
            _dataGameHistory = _module.GetGameHistory(_data.GameHistoryId);
        }
    }



    void SetItemData(RoleHistoryData data, GameHistoryData gd)
    {
        if (data == null)
            return;
        if (gd == null)
            return;
        Dictionary<int, GameIdentityData> mapWin = new Dictionary<int, GameIdentityData>();
        Dictionary<int, GameIdentityData> mapLose = new Dictionary<int, GameIdentityData>();
        // Identities whose camp is neither Villager nor Werewolf go into neither map and are not
        // shown.
        foreach (KeyValuePair<int, GameIdentityData> kvp in gd.MapIdentities)
        {
            EnumCampType type = GameRecordHelp.GetIdentityCamp(kvp.Value.Identity);
            if (type == EnumCampType.Villager)
            {
                mapWin.Add(kvp.Key, kvp.Value);
            }
            else if (type == EnumCampType.Werewolf)
            {
                mapLose.Add(kvp.Key, kvp.Value);
            }
        }
        EnumGameResult winRes = EnumGameResult.Win;
        EnumGameResult loseRes = EnumGameResult.Lose;
        // The player's RoleID must be a key in MapIdentities, because the indexer throws on a
        // missing key.
        GameIdentityData selfIdentity = gd.MapIdentities[ data.RoleID];
        // The villagers won when the player is a villager who won or a werewolf who lost. One camp
        // wins and the other loses, so the layout block below runs on the second call.
        bool villagerWin = (GameRecordHelp.GetIdentityCamp(selfIdentity.Identity) == EnumCampType.Villager) == (GameRecordHelp.GetGameResult(data, gd) == EnumGameResult.Win);
        // Example: a werewolf player whose result is Lose gives false == false, which is true, so
        // the villager block is built as the winner first.
        SetCampData(villagerWin ? winRes : loseRes, EnumCampType.Villager, mapWin);
        SetCampData(villagerWin ? loseRes : winRes, EnumCampType.Werewolf, mapLose);
    }
    void SetCampData(EnumGameResult res, EnumCampType type, Dictionary<int, GameIdentityData> map)
    {
        GameRecordCamp camp = null;
        if (res == EnumGameResult.Win)
        {
            // Each call creates a new camp instance, so SetCampData relies on being called once
            // for each result.
            _campWin = NGUITools.AddChild(ObjCampNode, _prefabCamp).GetComponent<GameRecordCamp>();
            camp = _campWin;
        }
        else
        {
            _campLose = NGUITools.AddChild(ObjCampNode, _prefabCamp).GetComponent<GameRecordCamp>();
            camp = _campLose;
        }
        camp.SetItemData(GameLanguageHelp.GetLangCampName(type), GameLanguageHelp.GetLangGameResultFull(res), map, _prefabCampItem);

        if (_campWin != null && _campLose != null)
        {
            int height = _campWin.GetItemHeight();
            // Places the losing block 100 below the winning block's bottom edge. Example: a win
            // height of -260 puts the losing block at -360 and the line at -275.
            _campLose.transform.localPosition = new Vector3(_campLose.transform.localPosition.x, height - 100);
            ObjLine.transform.localPosition = new Vector3(0, height - 15);
        }
    }


    void ButtonOnClick_Close(ButtonScript obj, object args, object param1, object param2)
    {
        UIManager.Instance.CloseMutexUI(new EnumUIType[] { GetUIType(), });
    }

    void ButtonOnClick_Review(ButtonScript obj, object args, object param1, object param2)
    {
        UIManager.Instance.OpenMutexUI(false, true, EnumUIType.theGameRecordReviewUI, new object[] { _dataGameHistory });
    }
}
