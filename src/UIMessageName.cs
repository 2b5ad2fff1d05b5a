using UnityEngine;

/// <summary>
/// Values must match the message names sent by UI objects exactly, including case.
/// </summary>
public class UIMessageName
{
    /// <summary>
    /// 划过
    /// </summary>
    public const string OnHover = "OnHover";

    /// <summary>
    /// 按住
    /// </summary>
    public const string OnPress = "OnPress";

    /// <summary>
    /// 单击
    /// </summary>
    public const string OnClick = "OnClick";
}
