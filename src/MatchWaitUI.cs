/*
 * Waiting screen shown during matchmaking. SetUI records which main panel opened it, and the
 * Cancel button uses that to pick the cancel request: the compete panel sends SendCompeteGame(-1),
 * and every other panel sends a CancelMatch match request.
 */
using UnityEngine;

/// <summary>
/// 匹配中（Panel_matching）：打开它的面板决定取消发送的消息，
/// 战斗面板取消匹配，竞赛面板取消竞赛；服务器回复 qt:-1 时关闭
/// </summary>
public class MatchWaitUI : BaseUI
{
    public UIButton BtnCancel;

    EnumMainDragPanelType _panel;

    public override EnumUIType GetUIType()
    {
        return EnumUIType.theMatchWaitUI;
    }

    protected override void OnLoad()
    {
        base.OnLoad();
        UIExtraManager.SetButtonEventHandler(BtnCancel.gameObject, EnumButtonEvent.OnClick, BtnCancel_Click);
    }

    /// <summary>
    /// uiParams[0] 为打开它的面板 EnumMainDragPanelType
    /// </summary>
    protected override void SetUI(params object[] uiParams)
    {
        base.SetUI(uiParams);
        // Unboxing needs uiParams[0] to be an EnumMainDragPanelType value. _panel keeps that value
        // until the next SetUI.
        _panel = (EnumMainDragPanelType)uiParams[0];
    }

    void BtnCancel_Click(ButtonScript obj, object args, object param1, object param2)
    {
        GameModule module = ModuleManager.Instance.GetModule<GameModule>();
        if (_panel == EnumMainDragPanelType.Panel_Compete)
        {
            module.SendCompeteGame(-1);
        }
        else
        {
            module.SendMatchGame(MatchGameType.CancelMatch);
        }
    }
}
