/// <summary>
/// 奖励/货币类型，与配置表的 priceType、coinType 和奖励类型相同
/// </summary>
public enum EnumRewardType
{
    /// <summary>
    /// 金币（RoleInfo.Money）
    /// </summary>
    Gold = 1,
    /// <summary>
    /// 钻石（RoleInfo.Gold）
    /// </summary>
    Diamond = 2,
    /// <summary>
    /// 人民币
    /// </summary>
    SurviveTicket = 3
}
