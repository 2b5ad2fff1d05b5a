/// <summary>
/// 匹配失败（Panel_MatchFail）：被禁止匹配时显示剩余的封禁时间
/// </summary>
public class MatchFailUI : BaseUI
{
    public UIButton BtnClose;
    public UILabel LabTime;

    public override EnumUIType GetUIType()
    {
        return EnumUIType.theMatchFailUI;
    }

    protected override void OnLoad()
    {
        base.OnLoad();
        UIExtraManager.SetButtonEventHandler(BtnClose.gameObject, EnumButtonEvent.OnClick, BtnClose_Click);
    }

    /// <summary>
    /// uiParams[0] 为封禁时间（秒）
    /// </summary>
    protected override void SetUI(params object[] uiParams)
    {
        base.SetUI(uiParams);
        // The cast needs uiParams[0] to be a boxed int. For example, 3725 seconds shows as
        // 01:02:05.
        LabTime.text = Utilities.SecondConvertTime((int)uiParams[0]);
    }

    void BtnClose_Click(ButtonScript obj, object args, object param1, object param2)
    {
        // The panel closes through CloseMutexUI with its own UI type.
        UIManager.Instance.CloseMutexUI(GetUIType());
    }
}
