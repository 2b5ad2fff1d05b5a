/*
 * Reward icon with claim-state markers. Has shows the received marker. Can shows the pending
 * marker and wires a click that asks GameModule to claim with argument 1. Any other state shows
 * neither marker. ObjCanReward is hidden in every case.
 */
using UnityEngine;

public class CompeteRewardItem : RewardItem
{
    public GameObject ObjCanReward;

    public UIButton ObjEvent;

    public GameObject ObjRewardState;

    public GameObject ObjPending;

    private EnumCompeteRewardState _rewardState;

    public void SetCompeteReward(CompeteRewardData data)
    {
        this.SetItemData(data.Reward);
        _rewardState = data.State;

        if (_rewardState == EnumCompeteRewardState.Has)
        {
            Utilities.SetActive(ObjRewardState, true);
        }
        else
        {
            Utilities.SetActive(ObjRewardState, false);
        }

        if (_rewardState == EnumCompeteRewardState.Can)
        {
            Utilities.SetActive(ObjCanReward, false);
            Utilities.SetActive(ObjPending, true);

            // Nothing here removes the handler when the item is later set to another state, so
            // ObjEvent_Click checks the state again before sending.
            UIExtraManager.SetButtonEventHandler(ObjEvent.gameObject, EnumButtonEvent.OnClick, ObjEvent_Click);
        }
        else
        {
            Utilities.SetActive(ObjCanReward, false);
            Utilities.SetActive(ObjPending, false);
        }
    }

    void ObjEvent_Click(ButtonScript obj, object args, object param1, object param2)
    {
        if (_rewardState == EnumCompeteRewardState.Can)
        {
            GameModule module = ModuleManager.Instance.GetModule<GameModule>();
            module.SendGetCompeteReward(1);
        }
    }
}
