using UnityEngine;

/// <summary>
/// 警徽UI
/// </summary>
public class InCopUI : BaseUI
{
    #region 属性
    //警徽确认按钮
    public UIButton button_Confirm;
    //警徽取消按钮
    public UIButton button_Cancel;
    //警徽文本
    public UILabel label_Text;
    //倒计时时间
    private int time;
    //文本
    private string text;
    #endregion

    public override EnumUIType GetUIType()
    {
        return EnumUIType.theInCopUI;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    protected override void OnLoad()
    {
        UIExtraManager.SetButtonEventHandler(button_Confirm.gameObject, EnumButtonEvent.OnClick, BtnAction_Confirm, null, null);
        UIExtraManager.SetButtonEventHandler(button_Cancel.gameObject, EnumButtonEvent.OnClick, ButtonCancel_Click, null, null);

        // The countdown subscribes before the label is built, so each "gametimecount_onesecond"
        // tick lowers time by one until it passes zero.
        Singleton<MessageController>.Instance.AddNotification("gametimecount_onesecond", TimeCountDown);
        // The label's authored text is kept as the prefix so each tick rewrites the label from it
        // instead of appending to an already suffixed string.
        text = label_Text.text;
        // OnLoad runs before SetUI, so time is still 0 here; SetUI shows the real value, e.g.
        // "(15秒)".
        label_Text.text = text +"(" +  time.ToString() + "秒)"; 

        base.OnLoad();
    }

    protected override void SetUI(params object[] uiParams)
    {
        if (uiParams != null && uiParams.Length > 0)
        {
            // The first parameter must be a boxed int; any other type throws on this unbox.
            time = (int)uiParams[0];
        }
        label_Text.text = text + "(" + time.ToString() + "秒)";

        base.SetUI(uiParams);
    }

    /// <summary>
    /// 销毁方法
    /// </summary>
    protected override void OnRelease()
    {
        Singleton<MessageController>.Instance.RemoveNotification("gametimecount_onesecond", TimeCountDown);
    }

    /// <summary>
    /// 警徽确认按钮
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="args"></param>
    /// <param name="param1"></param>
    /// <param name="param2"></param>
    private void BtnAction_Confirm(ButtonScript obj, object args, object param1, object param2)
    {
        GameModule gameModule = ModuleManager.Instance.GetModule<GameModule>();

        gameModule.SendDayTimeAction(DayTimeAction.DAYTIME_TYPE_1);
        UIManager.Instance.CloseMutexUI(GetUIType());
    }

    /// <summary>
    /// 警徽取消按钮
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="args"></param>
    /// <param name="param1"></param>
    /// <param name="param2"></param>
    private void ButtonCancel_Click(ButtonScript obj, object args, object param1, object param2)
    {
        UIManager.Instance.CloseMutexUI(GetUIType());
    }

    private void TimeCountDown(Notification notify)
    {
        // Starting from 15 the label shows 14 after the first tick; the panel hides on the tick
        // that would make it -1, so the last shown value is 0.
        time--;
        if (time < 0)
        {
            time = 0;
            this.gameObject.SetActive(false);
            // The subscription is dropped on expiry so a hidden panel no longer counts down;
            // OnRelease removes it again for panels closed by a button.
            Singleton<MessageController>.Instance.RemoveNotification("gametimecount_onesecond", TimeCountDown);
        }
        label_Text.text = text + "(" + time.ToString() + "秒)";
    }


}
