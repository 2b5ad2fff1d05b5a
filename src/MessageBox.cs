/*
 * Modal dialog whose button layout is chosen by SetUI, whose text and button handlers come from
 * the setters, and whose closing runs a callback registered by its owner. Awake switches off two
 * of the effect panel's scale tweens, and Start raises the dialog to a fixed depth, blocks input
 * behind it and keeps the effect panel drawing just above it.
 */
using System;
using UnityEngine;

public class MessageBox : MonoBehaviour
{
    public UIButton button_Confire;
    public UIButton button_ConfireCenter;
    public UIButton button_Cancle;
    public UIPanel panel_effect;

    public TweenScale[] tweenScales;

    public UILabel label_Text;

    private System.Action closeAction;

    /// <summary>
    /// Both single-button layouts hide the side confirm and cancel buttons and leave the centred
    /// confirm. The double layout hides only the centred one. Nothing here re-shows a button.
    /// </summary>
    public void SetUI(EnumMessageBoxType type)
    {
        switch (type)
        {
            case EnumMessageBoxType.singleButton:
                button_Confire.gameObject.SetActive(false);
                button_Cancle.gameObject.SetActive(false);
                break;
            case EnumMessageBoxType.singleButtonHideClose:
                button_Confire.gameObject.SetActive(false);
                button_Cancle.gameObject.SetActive(false);
                break;
            case EnumMessageBoxType.doubleButton:
                button_ConfireCenter.gameObject.SetActive(false);
                break;
        }
    }

    void Awake()
    {
        // Needs at least five TweenScale components on panel_effect, because the fourth and fifth
        // are disabled by index.
        tweenScales = panel_effect.GetComponents<TweenScale>();
        tweenScales[3].enabled = false;
        tweenScales[4].enabled = false;
    }

    void Start()
    {
        UIManager.Instance.SetPanleDepth(this.gameObject, 2000);

        UIExtraManager.SetUIToMessageBlock(this.gameObject, null, false, true, 0.8f);

        UIPanel panel = this.gameObject.GetComponent<UIPanel>();
        // Set one above the dialog's own panel depth so the effect panel renders over it.
        panel_effect.depth = panel.depth + 1;
    }
    public virtual void SetText(string text)
    {
        label_Text.text = text;
    }

    public virtual void SetOKButtonFun(OnTouchButtonHandler handler, object param)
    {
        // The same handler and parameter go on both confirm buttons, so the click works in either
        // layout.
        UIExtraManager.SetButtonEventHandler(button_Confire.gameObject, EnumButtonEvent.OnClick, handler, param, 0);
        UIExtraManager.SetButtonEventHandler(button_ConfireCenter.gameObject, EnumButtonEvent.OnClick, handler, param, 0);
    }

    public virtual void SetCancelButtonFun(OnTouchButtonHandler handler, object param)
    {
        UIExtraManager.SetButtonEventHandler(button_Cancle.gameObject, EnumButtonEvent.OnClick, handler, param, 0);
    }

    public void SetCloseAction(System.Action action)
    {
        closeAction = action;
    }

    public void CloseMySelf()
    {
        // With no registered action, closing does nothing.
        if (closeAction != null)
            closeAction();
    }
}
