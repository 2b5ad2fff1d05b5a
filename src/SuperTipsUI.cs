/*
 * Temporary notice showing a text and an icon sprite. It closes itself after a delay or when its
 * close button is pressed, and a release cancels any pending close.
 */
using UnityEngine;

public class SuperTipsUI : BaseUI
{
    public UILabel label_Text;
    public UISprite sprite_Icon;

    public UIButton button_Close;

    /// <summary>
    /// Seconds before the automatic close. The default of 5 is used unless SetUI gets a third
    /// parameter.
    /// </summary>
    private float time = 5;

    public override EnumUIType GetUIType()
    {
        return EnumUIType.theSuperTipsUI;
    }

    protected override void OnLoad()
    {
        UIExtraManager.SetButtonEventHandler(button_Close.gameObject, EnumButtonEvent.OnClick, ButtonClose_Click, null, null);
        base.OnLoad();
    }

    protected override void SetUI(params object[] uiParams)
    {
        // Fewer than two parameters skip both the setup and the timer, so the notice then stays
        // open until it is closed by hand.
        if (uiParams != null && uiParams.Length > 1)
        {
            label_Text.text = (string)uiParams[0];
            sprite_Icon.spriteName = (string)uiParams[1];
            if (uiParams.Length > 2)
                time = (float)uiParams[2];
            Invoke("Close", time);
        }
        base.SetUI(uiParams);
    }

    protected override void OnRelease()
    {
        // Cancels the pending timed Close so a released notice does not try to close the top UI
        // later.
        CancelInvoke();
    }

    private void Close()
    {
        UIPanelManager.Instance.CloseTopUI(EnumUIType.theSuperTipsUI);
    }

    private void ButtonClose_Click(ButtonScript obj, object args, object param1, object param2)
    {
        Close();
    }
}
