/*
 * Match-success panel that lists every battle player from GameModule with a ready or not-ready
 * label, plus a ready count. It is redrawn when its data loads and on every "player_ready"
 * notification; the Ready click handler only sends the request and does not redraw. The listener
 * added in OnLoad is removed in OnRelease.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 匹配成功（Panel_MatchSuccess）：显示匹配到的玩家和准备状态，点准备发送 GameReady
/// </summary>
public class GameReadyUI : BaseUI
{
    public UIButton BtnReady;
    public UILabel LabPlayers;
    public UILabel LabReadyCount;

    GameModule _gameModule;

    public override EnumUIType GetUIType()
    {
        return EnumUIType.theGameReadyUI;
    }

    protected override void OnLoad()
    {
        base.OnLoad();
        // _gameModule is cached here, so RefreshPlayers needs OnLoad to have run before OnLoadData
        // or any notification.
        _gameModule = ModuleManager.Instance.GetModule<GameModule>();
        UIExtraManager.SetButtonEventHandler(BtnReady.gameObject, EnumButtonEvent.OnClick, BtnReady_Click);
        Singleton<MessageController>.Instance.AddNotification("player_ready", EventPlayerReady);
    }

    protected override void OnLoadData()
    {
        base.OnLoadData();
        RefreshPlayers();
    }

    void EventPlayerReady(Notification notify)
    {
        RefreshPlayers();
    }

    /// <summary>
    /// 每个玩家一行：名字 准备/未准备；自己准备后隐藏准备按钮
    /// </summary>
    void RefreshPlayers()
    {
        List<BattlePlayerData> players = _gameModule.BattlePlayers;
        string text = string.Empty;
        for (int i = 0; i < players.Count; i++)
        {
            EnumIdentityStatus status = players[i].IsReady ? EnumIdentityStatus.Ready : EnumIdentityStatus.NotReady;
            text += players[i].Name + " " + GameLanguageHelp.GetLangIdentityStatus(status) + "\n";
        }
        LabPlayers.text = text;
        // The number of ready players is shown over the full player count, for example 3/8.
        LabReadyCount.text = _gameModule.GetReadyCount() + "/" + players.Count;
        BattlePlayerData self = _gameModule.GetSelfData();
        // The Ready button stays visible while the player's own data cannot be found, and hides
        // once that data reports ready.
        Utilities.SetActive(BtnReady.gameObject, self == null || !self.IsReady);
    }

    void BtnReady_Click(ButtonScript obj, object args, object param1, object param2)
    {
        _gameModule.SendGameReady();
    }

    protected override void OnRelease()
    {
        Singleton<MessageController>.Instance.RemoveNotification("player_ready", EventPlayerReady);
        base.OnRelease();
    }
}
