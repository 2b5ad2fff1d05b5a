using UnityEngine;

/// <summary>
/// Ids must match the table ids in the loaded data; Tab_AREA at 2000 sits below Tab_CONSTELLATION
/// at 2100.
/// </summary>
public class TableIdDefine
{
    /// <summary>
    /// 星座
    /// </summary>
    public const int Tab_CONSTELLATION = 2100;

    /// <summary>
    /// 地区表
    /// </summary>
    public const int Tab_AREA = 2000;

    /// <summary>
    /// 等级表
    /// </summary>
    public const int TAB_LEVEL = 4000;

    /// <summary>
    /// 互动模块
    /// </summary>
    public const int TAB_INTERACT = 7000;

    /// <summary>
    /// 弹幕
    /// </summary>
    public const int TAB_BARRAGE = 5000;

    /// <summary>
    /// 商店表
    /// </summary>
    public const int TAB_SHOP = 9000;
}
