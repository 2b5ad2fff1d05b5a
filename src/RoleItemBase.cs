/*
 * Shows one role's name, avatar and frame, and can open that role's detail view when the avatar is
 * tapped. SetItemData stores the RoleInfo and passes it to the virtual SetItem. Subclasses can
 * change how the fields are drawn, while the stored data still drives the click handler.
 */
using UnityEngine;

public class RoleItemBase : MonoBehaviour
{
    public UITexture TexIcon;//头像
    public UILabel LabName;//名称
    public UISprite SprFrame;//边框
    public bool CanClickIcon = true;
    private RoleInfo _roleData;
    public RoleInfo RoleData { get { return _roleData; } }
    #region //Mono
    void Awake()
    {
       
        // This is checked only once, in Awake, so CanClickIcon must be set on the prefab or before
        // activation. Changing it later neither adds nor removes the handler.
        if (CanClickIcon)
        {
            UIExtraManager.SetButtonEventHandler(TexIcon.gameObject, EnumButtonEvent.OnClick, TexIcone_Click, null, null);
        }

    }
    #endregion
    public virtual void SetItemData(RoleInfo info)
    {
        // A null info is logged and ignored, which leaves any earlier role data and display
        // unchanged.
        if (info != null)
        {
            _roleData = info;
            SetItem(info);
        }
        else
        {
            Debug.LogError(" RoleInfo  Is  Null");
        }
    }
    /// <summary>
    /// 设置信息
    /// </summary>
    /// <param name="info"></param>
    public virtual void SetItem(RoleInfo info)
    {
        LabName.text = info.Name;
        GameIconNameTools.SetPlayerIcon(TexIcon, info,true);
        GameIconNameTools.SetPlayerFrame(SprFrame, info);
    }
    /// <summary>
    /// 点击查看玩家信息
    /// </summary>
    protected virtual void TexIcone_Click(ButtonScript obj, object args, object param1, object param2)
    {
        // Nothing opens until SetItemData has stored a role; the role's ID is passed as the
        // parameter of the detail UI.
        if (_roleData != null)
        {
            UIManager.Instance.OpenMutexUI(false, true, EnumUIType.theRoleDetailUI, _roleData.RoleID);
        }
    }
}
