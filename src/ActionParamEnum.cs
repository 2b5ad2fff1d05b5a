/// <summary>
/// Numbers action parameters: None is 0, Wolf through Guard take 1 to 6, and the sheriff handover
/// and vote take 7 and 8.
/// </summary>
public enum ActionParamEnum
{
    ActionParamEnum_None = 0,
    ActionParamEnum_Wolf = 1,
    ActionParamEnum_Seer = 2,
    ActionParamEnum_Volt = 3,
    ActionParamEnum_Witch = 4,
    ActionParamEnum_Hunter =5,
    ActionParamEnum_Guard = 6,
    ActionParamEnum_SheriffHandover = 7,
    ActionParamEnum_SheriffVote = 8
}
