/*
 * One line inside a review group, with overloads for each kind of line. SetTitle hides ObjNormal,
 * the overloads that take an identity alone show it and set the identity sprite, and the plain
 * string overload clears the sprite.
 */
using UnityEngine;

public class GRReviewGroupItem : MonoBehaviour
{
    public UILabel LabContent;
    public UILabel LabIdentity;
    public UILabel LabTitle;
    public UISprite SprIdentity;
    public GameObject ObjInfoNode;
    public GameObject ObjNormal;

    public void SetContent(string str)
    {
        LabContent.text = str;
        // Only the sprite is cleared here, so ObjNormal keeps whatever active state an earlier
        // call left.
        SprIdentity.spriteName = string.Empty;
    }

    public void SetTitle(string str)
    {
        LabTitle.text = str;
        NGUITools.SetActive(ObjNormal, false);
    }
    public void SetContent(EnumPlayerIdentity id, string str)
    {
        NGUITools.SetActive(ObjNormal, true);
        LabContent.text = str;
        SprIdentity.spriteName = GameIconNameTools.GetIdentityName(id);
    }

    public void SetContent(EnumPlayerIdentity id)
    {
        SetContent(id, GameLanguageHelp.GetLangIdentity(id));
    }

    /// <summary>
    /// This overload writes LabIdentity and does not toggle ObjNormal.
    /// </summary>
    public void SetContent(GameIdentityData data, string str = "")
    {
        LabIdentity.text = GameRecordReviewUI.GetIndex(data.Index, data.Identity);
        SprIdentity.spriteName = GameIconNameTools.GetIdentityName(data.Identity);
        LabContent.text = str;
    }
}
