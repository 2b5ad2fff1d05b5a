/// <summary>
/// 聊天数据类型
/// </summary>
public enum EnumChatDataType
{
    /// <summary>
    /// 无类型
    /// </summary>
    None = 0,
    /// <summary>
    /// 字符串
    /// </summary>
    String = 1,
    /// <summary>
    /// 图标
    /// </summary>
    Icon = 2,
    /// <summary>
    /// 动画
    /// </summary>
    Anmation = 3,
    /// <summary>
    /// 物品
    /// </summary>
    Item = 4,
    /// <summary>
    /// 频道图标
    /// </summary>
    ChannelIcon = 5,
    /// <summary>
    /// 语音
    /// </summary>
    Audio = 6,
    /// <summary>
    /// 角色
    /// </summary>
    Pet = 7,
    /// <summary>
    /// 战队
    /// </summary>
    Team = 8,
    /// <summary>
    /// 名字
    /// </summary>
    Name = 9,
    /// <summary>
    /// VIP图标
    /// </summary>
    VIPIcon = 10,
    /// <summary>
    /// 成就卡
    /// </summary>
    GangCreate = 11,
    /// <summary>
    /// 动态翻译项
    /// </summary>
    Translate = 12,
    /// <summary>
    /// NPC或怪物名称
    /// </summary>
    NPCorMonsterName = 13,
    /// <summary>
    /// UI数据类型
    /// </summary>
    UI = 14
}
