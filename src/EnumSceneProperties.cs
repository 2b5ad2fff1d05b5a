/// <summary>
/// 场景属性类型(用于查询场景的属性)
/// </summary>
public enum EnumSceneProperties
{
    /// <summary>
    /// 是否正在剧情战斗中
    /// </summary>
    IsInPlot
}
