/// <summary>
/// 预言家查验结果
/// </summary>
public enum EnumWorldNode
{
    /// <summary>
    /// 好人，与 EnumCampType.Villager 相同；其他值为狼人
    /// </summary>
    Good = 1
}
