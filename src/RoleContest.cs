/*
 * Reads one contest record from server JSON, looks up its ContestPrototype by the level id, and
 * answers whether a reward can be claimed. The timed reward's deadline is fixed at read time by
 * adding the remaining seconds to the current UTC clock.
 */
using System;
using System.Collections.Generic;

    public class RoleContest  : IReadJsonData
    {
        public int PrototypeId;
        public int Star;
        public int RoleId;
        public int Integral;
        public List<int> ListState;
        public int RewardMaxNum;
        public int RewardNum;
        public int RewardTime;
        public int TimeRewardState;
        public DateTime TimeRewardEnd;
        public ContestPrototype Data;

        public void ReadData(JSONObject data)
        {
            PrototypeId = Utilities.TryReadJsonInt("level",data);
            Data = PrototypeManager.Instance.GetPrototype<ContestPrototype>(PrototypeId);
            Star = Utilities.TryReadJsonInt("star",data);
            RoleId = Utilities.TryReadJsonInt("roleID",data);
            Integral = Utilities.TryReadJsonInt("integral",data);
            ListState = Utilities.TryReadJsonListInt("levelReward", data);
            RewardNum = Utilities.TryReadJsonInt("rewardNum", data);
            RewardMaxNum = Utilities.TryReadJsonInt("rewardMaxNum", data);
            RewardTime = Utilities.TryReadJsonInt("rewardTime",data);
            // RewardTime is a countdown in seconds, so a value of 60 puts the deadline one minute
            // after this read; reading again restarts from the new value.
            TimeRewardEnd =DateTime.UtcNow.AddSeconds(RewardTime);
            TimeRewardState = Utilities.TryReadJsonInt("isReward",data);
        }
        //是否可领取
        public bool HasCanReward()
        {
            // A level that is not yet in the rewarded list counts as claimable. Otherwise a reward
            // is claimable only when the timer has run out and isReward equals 1.
            if (!ListState.Contains(PrototypeId))
                return true;
           
            // TimeRewardEnd is built from UtcNow and compared with UtcNow, whatever the device's
            // time zone.
            if (TimeRewardEnd.Ticks <= DateTime.UtcNow.Ticks &&TimeRewardState ==1)
                return true;
            return false;
        }
    }
