/*
 * Attach to a widget to route its NGUI input messages to handlers stored per event type.
 * Registering again for the same event replaces the previous handler and its parameters. Each
 * entry carries two caller-chosen parameters that are passed back on every call, together with the
 * event's own argument. Toggle events are wired lazily: the first CheckOn or CheckOff registration
 * looks for a UIToggle on the same object and subscribes to its onChange.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 按钮脚本：把NGUI的OnClick/OnDoubleClick/OnPress/OnDrag/OnDrop消息和UIToggle的改变
/// 转给SetButtonScriptHandler注册的处理函数 h(this, args, param1, param2)，每种事件一个处理函数
/// </summary>
public class ButtonScript : MonoBehaviour
{
    private class HandlerData
    {
        public OnTouchButtonHandler handler;
        public object param1;
        public object param2;
    }

    private Dictionary<EnumButtonEvent, HandlerData> dicHandlers = new Dictionary<EnumButtonEvent, HandlerData>();

    private int buttonId;

    private string buttonSign;

    private UIToggle toggle;

    public void SetButtonId(int id)
    {
        buttonId = id;
    }

    public void SetButtonSign(string sign)
    {
        buttonSign = sign;
    }

    public void SetButtonScriptHandler(EnumButtonEvent buttonEvent, OnTouchButtonHandler handler, object param1, object param2)
    {
        dicHandlers[buttonEvent] = new HandlerData { handler = handler, param1 = param1, param2 = param2 };

        // 勾选事件来自UIToggle的onChange
        if ((buttonEvent == EnumButtonEvent.CheckOn || buttonEvent == EnumButtonEvent.CheckOff) && toggle == null)
        {
            toggle = GetComponent<UIToggle>();
            // If no UIToggle is present at that moment, toggle stays null and a later check
            // registration looks again.
            if (toggle != null)
            {
                EventDelegate.Add(toggle.onChange, OnToggleChange);
            }
        }
    }

    private void DoHandler(EnumButtonEvent buttonEvent, object args)
    {
        HandlerData data;
        // Events with no registered handler, or with a null handler, are ignored.
        if (dicHandlers.TryGetValue(buttonEvent, out data) && data.handler != null)
        {
            data.handler(this, args, data.param1, data.param2);
        }
    }

    #region NGUI消息
    void OnClick()
    {
        DoHandler(EnumButtonEvent.OnClick, null);
    }

    void OnDoubleClick()
    {
        DoHandler(EnumButtonEvent.OnDoubleClick, null);
    }

    void OnPress(bool isPressed)
    {
        // One press message produces two calls: OnPress with the bool as args, then TouchDown or
        // TouchUp with null args.
        DoHandler(EnumButtonEvent.OnPress, isPressed);
        DoHandler(isPressed ? EnumButtonEvent.TouchDown : EnumButtonEvent.TouchUp, null);
    }

    void OnDrag(Vector2 delta)
    {
        DoHandler(EnumButtonEvent.OnDrag, delta);
    }

    void OnDrop(GameObject go)
    {
        DoHandler(EnumButtonEvent.OnDrop, go);
    }

    void OnToggleChange()
    {
        // Runs on every change, and the event is chosen from the new value: true gives CheckOn,
        // false gives CheckOff.
        DoHandler(toggle.value ? EnumButtonEvent.CheckOn : EnumButtonEvent.CheckOff, null);
    }
    #endregion
}
