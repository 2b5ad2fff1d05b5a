/// <summary>
/// 白天狼人投票环节动作类型
/// </summary>
public enum DayTimeAction
{
    //投死亡票
    DAYTIME_TYPE_0 = 0,
    //投自爆票
    DAYTIME_TYPE_1,
    //爆发号码牌
    DAYTIME_TYPE_2,
    //弃票，理论上客户端应屏蔽此消息
    DAYTIME_TYPE_3,
    //遗言
    DAYTIME_TYPE_10 = 10,
    //场上存活玩家观察
    DAYTIME_TYPE_11 = 11,
    //场上死亡玩家观察
    DAYTIME_TYPE_12 = 12,

    //投黑狼技能死亡
    DAYTIME_TYPE_20 = 20,

    //白天监狱者退出房间，投票给宿务被吸血
    DAYTIME_TYPE_21 = 21,

    //投票警长
    DAYTIME_TYPE_22 = 22,

    //警长移交进程
    DAYTIME_TYPE_23 = 23,

    //放逐警长
    DAYTIME_TYPE_24 = 24,
}
