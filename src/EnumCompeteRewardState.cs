/// <summary>
/// Reward states with None at -1, so the default value 0 is Can rather than None.
/// </summary>
public enum EnumCompeteRewardState
{
    None = -1,
    Can = 0,
    Has = 1
}
