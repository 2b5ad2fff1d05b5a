/*
 * Extends the friend cell with name, gender, experience, area and level labels, and opens the
 * player's role detail window when the icon is clicked.
 */
using UnityEngine;

public class FriendGridItemInfo : FriendGridItem
{
    public UILabel LabName;

    public UITexture SprGender;
    public UILabel LabExp;

    public UILabel LabPosition;
    public UILabel LabLevel;

    private void OnEnable()
    {
        RegistEvent();
    }

    private void OnDisable()
    {
        RegistEvent();
    }

    /// <summary>
    /// Subclasses override this to add their own button handlers after the icon's handler.
    /// </summary>
    protected virtual void RegistEvent()
    {
        UIExtraManager.SetButtonEventHandler(TexIcon.gameObject, EnumButtonEvent.OnClick, TexIcone_Click, null, null);
    }

    public override void SetItemData(FriendData data)
    {
        base.SetItemData(data);
        GameIconNameTools.SetPlayerIcon(TexIcon, data, true);

        LabName.text = data.Name;
        // LabExp may be left unassigned in the prefab; the other labels are used without a null
        // check.
        if (LabExp != null)
        {
            LabExp.text = data.Exp.ToString();
        }

        GameIconNameTools.SetGender(SprGender, data.Sex);

        LabPosition.text = GameLanguageHelp.GetLangArea(data.Area);
        LabLevel.text = data.Level;
    }

    private void TexIcone_Click(ButtonScript obj, object args, object param1, object param2)
    {
        UIManager.Instance.OpenMutexUI(false, true, EnumUIType.theRoleDetailUI, FriData.RoleID);
    }
}
