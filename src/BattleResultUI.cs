/*
 * Fills the result panel in SetUI from positional uiParams. The winning camp decides the heading,
 * and the local player's camp decides whether the win or the lose texture is shown. The player
 * list becomes one text line per player. An optional record is kept so the review button, shown
 * only when a record was passed, can open the game-record review UI for that history. The close
 * button shuts the panel through the UI manager.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 结算界面（Panel_result）
/// uiParams：获胜阵营（1 好人，其他 狼人）、游戏时间秒数（-1 为没有）、金币、经验、玩家列表、战绩数据（可为空）
/// </summary>
public class BattleResultUI : BaseUI
{
    public UIButton BtnClose;
    public UIButton BtnReview;
    public UITexture TexResult;
    public UILabel LabResult;
    public UILabel LabTime;
    public UILabel LabCoin;
    public UILabel LabExp;
    public UILabel LabPlayers;

    RoleHistoryData _record;

    public override EnumUIType GetUIType()
    {
        return EnumUIType.theBattleResultUI;
    }

    protected override void OnLoad()
    {
        base.OnLoad();
        UIExtraManager.SetButtonEventHandler(BtnClose.gameObject, EnumButtonEvent.OnClick, BtnClose_Click);
        UIExtraManager.SetButtonEventHandler(BtnReview.gameObject, EnumButtonEvent.OnClick, BtnReview_Click);
    }

    protected override void SetUI(params object[] uiParams)
    {
        base.SetUI(uiParams);
        // Any value other than Villager's number counts as a Werewolf win; the direct casts
        // require uiParams[0] to [3] to be boxed ints.
        EnumCampType winCamp = (int)uiParams[0] == (int)EnumCampType.Villager ? EnumCampType.Villager : EnumCampType.Werewolf;
        int time = (int)uiParams[1];
        // The list is used directly below without a null check, so uiParams[4] must be a
        // List<BattlePlayerData>.
        List<BattlePlayerData> players = uiParams[4] as List<BattlePlayerData>;

        // 自己所在阵营获胜为胜利，旁观者显示失败
        BattlePlayerData self = players.Find(p => { return p.IsPlayerSelf; });
        EnumGameResult result = EnumGameResult.Lose;
        // A spectator has no entry marked IsPlayerSelf, so self is null and the result stays Lose.
        if (self != null && GameRecordHelp.GetIdentityCamp(self.Identity) == winCamp)
        {
            result = EnumGameResult.Win;
        }
        TexResult.mainTexture = GameIconNameTools.GetResultTitle(result);
        // The heading always pairs the winning camp's name with the full Win wording, whatever the
        // local result is.
        LabResult.text = GameLanguageHelp.GetLangCampName(winCamp) + GameLanguageHelp.GetLangGameResultFull(EnumGameResult.Win);

        // Any negative time hides the label and leaves its previous text in place.
        Utilities.SetActive(LabTime.gameObject, time >= 0);
        if (time >= 0)
        {
            LabTime.text = Utilities.SecondConvertTime(time);
        }
        LabCoin.text = ((int)uiParams[2]).ToString();
        LabExp.text = ((int)uiParams[3]).ToString();

        string text = string.Empty;
        for (int i = 0; i < players.Count; i++)
        {
            // Each line holds the seat index, name and localized identity separated by spaces, for
            // example "3 Name Identity".
            text += players[i].Index + " " + players[i].Name + " " + GameLanguageHelp.GetLangIdentity(players[i].Identity) + "\n";
        }
        LabPlayers.text = text;
        _record = uiParams[5] as RoleHistoryData;
        Utilities.SetActive(BtnReview.gameObject, _record != null);
    }

    void BtnClose_Click(ButtonScript obj, object args, object param1, object param2)
    {
        UIManager.Instance.CloseMutexUI(GetUIType());
    }

    void BtnReview_Click(ButtonScript obj, object args, object param1, object param2)
    {
        // Depends on _record being set, which SetUI guarantees whenever this button is visible.
        GameHistoryData history = ModuleManager.Instance.GetModule<GameRecordModule>().GetGameHistory(_record.GameHistoryId);
        UIManager.Instance.OpenMutexUI(false, true, EnumUIType.theGameRecordReviewUI, history);
    }
}
