/*
 * Role detail window. SetUI requests a role's info using the ID in its first parameter, and the
 * "roleinfo_content" reply fills the social panel and loads the role's 3D model with its name,
 * description and sign. OnLoad subscribes to that reply and creates the social panel from a
 * prefab, and OnRelease removes both notification handlers. A "friend_refresh" notification
 * redraws the panel so the add and delete buttons follow friendship changes.
 */
using UnityEngine;

public class RoleTetailUI : BaseUI
{

    public UIButton BtnClose;
    public UILabel LabName;
    public GameObject ObjModelPoint;
    public UITexture TexRole;
    public UILabel label_Desc;
    public UILabel label_sign;

    public const string PREFAB_GAME = "RoleDetailGame";
    public const string PREFAB_SOCIAL = "RoleDetailSocial";
    public const string PREFAB_ALBUM = "RoleDetailAlbum";

    private GameObject _objRole;
    private RoleDetailSocialUI _social;
    public GameObject node;
    private EnumRoleUIType _curPageType;
    private RoleInfo _detailData;

    public override EnumUIType GetUIType()
    {
        return EnumUIType.theRoleDetailUI;
    }

    protected override void SetUI(params object[] uiParams)
    {
        base.SetUI(uiParams);
        int rid;
        // A first parameter that does not parse as an integer sends no request, so the window
        // stays empty.
        if (int.TryParse(uiParams[0].ToString(), out rid))
        {
            var module = ModuleManager.Instance.GetModule<RoleDetailModule>();
            module.SendMsgGetRoleInfo(rid);
        }
    }


    protected override void OnLoad()
    {
        UIExtraManager.SetUIToMessageBlock(gameObject, ButtonOnClick_Close, true, true, 0.8f);
        UIManager.Instance.Set2Top(gameObject);
        Singleton<MessageController>.Instance.AddNotification("roleinfo_content", EventSetData);
        Singleton<MessageController>.Instance.AddNotification("friend_refresh", EventRefreshFriend);
        InitToggleUIType();
        base.OnLoad();
    }

    private void EventSetData(Notification notify)
    {
        RoleInfo info = notify.Content as RoleInfo;
        _detailData = info;
        // _social comes from InitToggleUIType in OnLoad, so this reply must arrive after loading.
        _social.SetItemData(_detailData);
        LoadCharacter(info);
    }

    /// <summary>
    /// Redraws the social panel only when the changed friend is the role on display, once the
    /// role info reply has set _detailData.
    /// </summary>
    private void EventRefreshFriend(Notification notify)
    {
        var data = notify.GetParam<FriendData>(0);
        if (_detailData != null && data.RoleID == _detailData.RoleID)
        {
            _social.SetItemData(_detailData);
        }
    }

    private void InitToggleUIType()
    {
        _social = NGUITools.AddChild(node, ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/RoleDetailSocial") as GameObject).GetComponent<RoleDetailSocialUI>();
        UIManager.Instance.Set2Top(_social.gameObject);
    }

    protected override void OnLoadData()
    {

        base.OnLoadData();
    }

    private void LoadCharacter(RoleInfo role)
    {
        // Each reply creates a new model under ObjModelPoint.
        _objRole = Utilities.CreateUIModel(role.rolePrototype.prefabPath);
        // Resets the local transform so the model sits at the mount point with its own scale.
        _objRole.transform.parent = ObjModelPoint.transform;
        _objRole.transform.localPosition = Vector3.zero;
        _objRole.transform.localRotation = Quaternion.identity;
        _objRole.transform.localScale = Vector3.one;
        // Sets the UIModel layer on the mount point and its children, including the new model.
        NGUITools.SetLayer(ObjModelPoint, LayerMask.NameToLayer("UIModel"));
        label_Desc.text = role.rolePrototype.Desc;
        label_sign.text = role.rolePrototype.sign;
        LabName.text = role.rolePrototype.Name;
    }

    private void ButtonOnClick_Close(GameObject obj)
    {
        UIManager.Instance.CloseMutexUI(GetUIType());
    }

    protected override void OnRelease()
    {
        base.OnRelease();
        Singleton<MessageController>.Instance.RemoveNotification("roleinfo_content", EventSetData);
        Singleton<MessageController>.Instance.RemoveNotification("friend_refresh", EventRefreshFriend);
    }
}
