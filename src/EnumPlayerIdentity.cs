/// <summary>
/// 玩家(预女猎白骑民票守丘盗傻)身份
/// </summary>
public enum EnumPlayerIdentity
{
    /// <summary>
    /// 未知（没拿到身份数据）
    /// </summary>
    Unknown = 0,
    /// <summary>
    /// Roles run 1 to 9 with no gaps; 0 is left for Unknown.
    /// </summary>
    Villager = 1,
    Werewolf = 2,
    Prophet = 3,
    Witch = 4,
    Hunter = 5,
    Guard = 6,
    Cupid = 7,
    Thief = 8,
    /// <summary>
    /// 傻子
    /// </summary>
    Idiot = 9
};
