/// <summary>
/// There are three ranges: COP members are 0 to 5, DIE members 10 to 13 and VOTE members 20 to 26.
/// </summary>
public enum DayTime_Schedule
{
    //正在投票
    DAYTIME_COP_0,
    //开始投票
    DAYTIME_COP_1,
    //投票距离截止
    DAYTIME_COP_2,
    //投票截止
    DAYTIME_COP_3,
    //投票结算
    DAYTIME_COP_4,
    //投票结束
    DAYTIME_COP_5,

    //白天死亡
    DAYTIME_DIE_1 = 10,
    //投死亡票
    DAYTIME_DIE_2,
    //白天死亡狼人投票
    DAYTIME_DIE_3,
    //死亡结束
    DAYTIME_DIE_4,

    //警长进程开始
    DAYTIME_VOTE_1 = 20,
    //开始投票
    DAYTIME_VOTE_2,
    //投票结算
    DAYTIME_VOTE_3,
    //投票结束
    DAYTIME_VOTE_4,
    //宣布结果
    DAYTIME_VOTE_5,
    //白天警长交接进程
    DAYTIME_VOTE_6,
    //警长交接结束
    DAYTIME_VOTE_7
}
