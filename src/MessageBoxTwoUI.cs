/*
 * A two-button dialog. Confirm sends DayTimeAction.DAYTIME_TYPE_12 through GameModule and then
 * closes the dialog. Cancel, or a tap on the blocking background, only closes it.
 */
using UnityEngine;

/// <summary>
/// 自定义的消息框
/// </summary>
public class MessageBoxTwoUI : BaseUI
{
    public UIButton BtnOk;
    public UIButton BtnCancel;

    public override EnumUIType GetUIType()
    {
        return EnumUIType.theMessageBoxTwo;
    }

    protected override void OnLoad()
    {
        base.OnLoad();
        // The dialog is raised to the top before the background block is attached.
        UIManager.Instance.Set2Top(this.gameObject);
        UIExtraManager.SetUIToMessageBlock(this.gameObject, ButtonOnClick_Close, true, true,0.8f);

        UIExtraManager.SetButtonEventHandler(BtnOk.gameObject, EnumButtonEvent.OnClick, BtnOk_OnClick, null);
        UIExtraManager.SetButtonEventHandler(BtnCancel.gameObject, EnumButtonEvent.OnClick, BtnCancel_OnClick, null);
    }

    private void ButtonOnClick_Close(GameObject go)
    {
        UIManager.Instance.CloseMutexUI(GetUIType());
    }

    private void BtnCancel_OnClick(ButtonScript obj, object args, object param1, object param2)
    {
        UIManager.Instance.CloseMutexUI(GetUIType());
    }

    /// <summary>
    /// The action is sent before the close, while the dialog is still its own mutex UI.
    /// </summary>
    private void BtnOk_OnClick(ButtonScript obj, object args, object param1, object param2)
    {
        GameModule gameModule = ModuleManager.Instance.GetModule<GameModule>();

        gameModule.SendDayTimeAction(DayTimeAction.DAYTIME_TYPE_12);
        UIManager.Instance.CloseMutexUI(GetUIType());
    }
}
