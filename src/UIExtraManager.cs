/*
 * Static helpers for UI GameObjects. One attaches or reuses a ButtonScript and registers a touch
 * handler on it. One passes a sign string to an existing ButtonScript. One makes a panel modal by
 * adding a UIMessageBlock and an optional dimming mask child.
 */
using UnityEngine;

public class UIExtraManager
{
    public static void SetButtonEventHandler(
        GameObject button,
        EnumButtonEvent buttonEvent,
        OnTouchButtonHandler handler, object param1 = null, object param2 = null)
    {
        // Adds a ButtonScript when missing, so a handler can be set on any object; a ButtonData
        // component, if present, supplies the button id first.
        var buttonScript = button.GetComponent<ButtonScript>();
        if (buttonScript == null)
        {
            buttonScript = button.gameObject.AddComponent<ButtonScript>();
        }

        var data = button.GetComponent<ButtonData>();
        if (data != null)
        {
            buttonScript.SetButtonId(data.buttonId);
        }

        buttonScript.SetButtonScriptHandler(buttonEvent, handler, param1, param2);
    }

    /// <summary>
    /// 设置标示
    /// </summary>
    /// <param name="sign"></param>
    /// <param name="button"></param>
    public static void SetButtonEventHandlerSign(string sign,GameObject button)
    {
        // Does nothing when the object has no ButtonScript yet, so SetButtonEventHandler must have
        // run on it first.
        var buttonScript = button.GetComponent<ButtonScript>();
        if (buttonScript != null)
        {
            buttonScript.SetButtonSign(sign);
        }
    }

    public static UIMessageBlock SetUIToMessageBlock(GameObject go, UIEventListener.VoidDelegate Delegate = null,
                                                    bool isMask = true, bool isActiveJoystick = true, float alpha = 0.8f)

    {

        UIMessageBlock msgBlock = null;
        // A block is added only on the UI or UIBlur layer and only when none exists yet; otherwise
        // the method returns null, even if a block is already attached.
        if (go.layer == LayerMask.NameToLayer("UI") || go.layer == LayerMask.NameToLayer("UIBlur"))
        {
            if (go.GetComponent<UIMessageBlock>() == null)
            {
                msgBlock = go.AddComponent<UIMessageBlock>();
                
                // The delegate must be set before InitMessageBlock, which subscribes it to the
                // block's click listener at that moment.
                if (Delegate != null)
                {
                    msgBlock.UIMessageBlockEvt = Delegate;
                }
                msgBlock.isActiveJoystick = isActiveJoystick;
                msgBlock.InitMessageBlock();
            }
        }

        if (isMask)
        {
            // The mask is added whenever isMask is true, whatever the layer, and is linked to the
            // block only when one was created in this call.
            var maskGo = (NGUITools.AddChild(go, (GameObject)ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Panel_mengban")));
            maskGo.name = "mask";
            var widget = maskGo.GetComponentInChildren<UIWidget>();
            widget.depth = -1;
            widget.alpha = alpha;
            if (msgBlock != null)
            {
                msgBlock.maskWidget = widget;
            }
        }
        return msgBlock;
    }

}
