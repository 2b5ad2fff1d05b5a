/// <summary>
/// 按钮事件类型
/// </summary>
public enum EnumButtonEvent
{
    /// <summary>
    /// Values are implicit, so OnClick is 0 and OnDrop, after the blank line, is 8.
    /// </summary>
    OnClick,
    OnDoubleClick,
    CheckOn,
    CheckOff,
    OnPress,
    TouchDown,
    TouchUp,
    OnDrag,
    
    OnDrop
}
