/*
 * Fills one player cell in a camp block with the player's name and localized identity.
 */
using UnityEngine;

public class GameRecordPlayerItem : MonoBehaviour
{
    public UITexture TexIcon;
    public UILabel LabName;
    public UILabel LabFlagName;

    public void SetItemData(GameIdentityData info)
    {
        LabName.text = info.BattlePlayerData.Name;
        LabFlagName.text = GameLanguageHelp.GetLangIdentity(info.Identity);
    }
}
