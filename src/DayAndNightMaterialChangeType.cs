/// <summary>
/// Values are explicit, 0 and 1, so reordering the members leaves them unchanged.
/// </summary>
public enum DayAndNightMaterialChangeType
{
    /// <summary>
    /// 改变主贴图
    /// </summary>
    ChangeMainTexture = 0,
    /// <summary>
    /// 改变主颜色
    /// </summary>
    ChangeMainColor =1
}
