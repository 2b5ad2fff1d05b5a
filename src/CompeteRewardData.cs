/// <summary>
/// Pairs one reward with the claim state that CompeteRewardItem shows for it.
/// </summary>
public class CompeteRewardData
{
    public GameReward Reward;
    public EnumCompeteRewardState State;

    public CompeteRewardData(GameReward re, EnumCompeteRewardState st)
    {
        this.Reward = re;
        this.State = st;
    }
}
