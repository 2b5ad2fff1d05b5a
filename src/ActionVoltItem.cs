/*
 * Vote-list cell that shows the player's Index in label_Num after the base fills the shared
 * fields. Null input leaves the cell untouched.
 */
using UnityEngine;

/// <summary>
/// 放逐投票列表
/// </summary>
public class ActionVoltItem : ActionItemBase
{
    public UILabel label_Num;

    public override void SetPlayerItemInfo(BattlePlayerData playerInfo)
    {
        if (playerInfo == null) 
        {
            return;
        }

        base.SetPlayerItemInfo(playerInfo);
        label_Num.text = string.Empty + playerInfo.Index;
    }
}
