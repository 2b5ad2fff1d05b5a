/*
 * Fills the game statistics panel of a role detail view from a RoleInfo: experience, win and loss
 * counts, games played and the name input.
 */
using UnityEngine;

public class RoleDetailGameUI : MonoBehaviour, IRoleDetailSub
{
    public UILabel LabExp;
    public UILabel LabPlayNumber;
    public UILabel LabWin;
    public UILabel LabLose;
    public UIInput InpName;
    public UIButton BtnChangeName;
    public UIButton BtnChangeIcon;

    /// <summary>
    /// The play-number label shows the games played: wins plus losses.
    /// </summary>
    public void SetItemData(RoleInfo data)
    {
        LabExp.text = data.Exp.ToString();
        LabPlayNumber.text = (data.WinTime + data.LoseTime).ToString();
        InpName.value = data.Name;
        LabWin.text = data.WinTime.ToString();
        LabLose.text = data.LoseTime.ToString();
    }
}
