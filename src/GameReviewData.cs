/*
 * Holds one day's review of a match, read from JSON. It covers the night targets of each role, the
 * sheriff election lists and vote maps, the deaths and the day's vote results. ReadData reassigns
 * every field from the key it names, with role targets taken from numbered role keys.
 */
using System.Collections.Generic;

public class GameReviewData : IReadJsonData
{
    public int Day = 0;
    public int ProphetTarget = 0;
    public int GuardTarget = 0;
    public Dictionary<int, int> WerewolfTargetMap = null;
    public int WitchPoisonTarget = 0;
    public int WitchHealingTarget = 0;
    public List<int> RunForTheSheriff = null;//竞选人
    public List<int> QuitTheElection = null;
    public Dictionary<int, int> RunForSheriffResult = null;//第一次投票 包括第二次竞选
    public Dictionary<int, int> RunForSheriffResultAgain = null;//重新竞选投票
    public List<int> SheriffPosition = null;//警徽位置
    public List<int> DeathList = null;
    public int HunterTarget = 0;
    public int WerewolfSuicide = 0;
    public Dictionary<int, int> VoteMap = null;
    public Dictionary<int, int> VoteMapAgain = null;
    public int VoteTarget = 0;


    public GameReviewData()
    {
    }

    /// <summary>
    /// The witch's two targets come from role04Target1 (healing) and role04Target2 (poison), so the
    /// key order differs from the field order. Every field is replaced on each call.
    /// </summary>
    public void ReadData(JSONObject data)
    {
        Day = Utilities.TryReadJsonInt("day", data);
        ProphetTarget = Utilities.TryReadJsonInt("role03Target", data);
        GuardTarget = Utilities.TryReadJsonInt("role06Target", data);
        // Werewolf choices arrive as an int-to-int map rather than as a single target.
        WerewolfTargetMap = Utilities.TryReadJsonIntMap("role02Map", data);
        WitchHealingTarget = Utilities.TryReadJsonInt("role04Target1", data);
        WitchPoisonTarget = Utilities.TryReadJsonInt("role04Target2", data);
        RunForTheSheriff = Utilities.TryReadJsonListInt("electors", data);
        QuitTheElection = Utilities.TryReadJsonListInt("exits", data);
        RunForSheriffResult = Utilities.TryReadJsonIntMap("copMap", data);
        RunForSheriffResultAgain = Utilities.TryReadJsonIntMap("copMap2", data);
        SheriffPosition = Utilities.TryReadJsonListInt("copTitle", data);
        DeathList = Utilities.TryReadJsonListInt("dieList", data);
        HunterTarget = Utilities.TryReadJsonInt("role05Target", data);
        WerewolfSuicide = Utilities.TryReadJsonInt("role02Suicide", data);
        VoteTarget = Utilities.TryReadJsonInt("voteTarget", data);
        VoteMapAgain = Utilities.TryReadJsonIntMap("voteMap2", data);
        VoteMap = Utilities.TryReadJsonIntMap("voteMap", data);
    }
}
