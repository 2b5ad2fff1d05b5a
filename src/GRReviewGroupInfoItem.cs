/*
 * Fills one player entry in the record review: the name prefixed by GetIndex of the player's
 * index, the localized identity in brackets, optional param text and the player's icon.
 */
using UnityEngine;

public class GRReviewGroupInfoItem : MonoBehaviour
{
    public UILabel LabName;
    public UITexture TexIcon;
    public UILabel LabParam;

    public void SetItemData(GameIdentityData info, string param = "")
    {
        LabName.text = GameRecordReviewUI.GetIndex(info.Index) + info.BattlePlayerData.Name + Utilities.Format("[{0}]", GameLanguageHelp.GetLangIdentity(info.Identity));
        LabParam.text = param;
        GameIconNameTools.SetPlayerIcon(TexIcon, info.BattlePlayerData, false);
    }
}
