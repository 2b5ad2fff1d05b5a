/*
 * Witch target cell that fills the base fields, colours the name by RoleID and shows the Index.
 * SetEventState also shows ObjUsed exactly when the state passed in is false, which ActionUI
 * passes once the matching potion is used.
 */
using UnityEngine;

/// <summary>
/// 女巫
/// </summary>
public class ActionWitchItem : ActionItemBase
{
    public UILabel label_Num;
    public UISprite sprite_Sign;
    public GameObject ObjUsed;

    void Awake()
    {
    }

    public override void SetPlayerItemInfo(BattlePlayerData playerInfo)
    {
        if (playerInfo == null) 
        {
            return;
        }

        base.SetPlayerItemInfo(playerInfo);
        Utilities.SetLabMineNameColor(label_name, playerInfo.RoleID);
        label_Num.text = string.Empty + playerInfo.Index;
    }

    public override void SetEventState(bool b)
    {
        base.SetEventState(b);
        NGUITools.SetActive(ObjUsed, !b);
    }
}
