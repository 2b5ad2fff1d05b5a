/*
 * Slide-in panel that lists every interaction item along with the player's coin and diamond
 * balances. Initial resets the tween to its start position, builds one item per prototype from
 * InteractActionModule, fills the balances from PlayerModule, and subscribes to
 * "game_result_role_info" so RefreshRoleInfo can update them. Release removes that subscription.
 * SwitchStatus shows or hides the panel by playing the tween forward or in reverse, and IsShow
 * records which way it last played.
 */
using System.Collections.Generic;
using UnityEngine;

public class InteractActionUI : MonoBehaviour
{
    public GameObject ObjNode;
    public UIButton BtnHide;
    public GameObject PrefabToggleItem;
    public UIScrollView ScrollViewContent;
    public UIGrid GridContent;
    public UILabel label_Coin;
    public UILabel label_Diamonds;
    public TweenPosition TwnPosition;

    private GameObject _prefabItem;
    private RoomUI _roomUI;
    private InteractActionModule _module;
    private PlayerModule playerModule;
    private List<List<InteractPrototype>> _listData = new List<List<InteractPrototype>>();

    public bool IsShow { get; private set; }

    public void Initial(RoomUI roomUI)
    {
        IsShow = false;
        _roomUI = roomUI;
        // Snaps the panel to the tween's start position, which matches IsShow being false.
        TwnPosition.transform.localPosition = TwnPosition.from;
        _module = ModuleManager.Instance.GetModule<InteractActionModule>();
        _prefabItem = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/InteractActionItem") as GameObject;
        UIExtraManager.SetButtonEventHandler(BtnHide.gameObject, EnumButtonEvent.OnClick, BtnHide_Exit);
        InitialContent(_listData);

        playerModule = ModuleManager.Instance.GetModule<PlayerModule>();
        RoleInfo roleinfo = playerModule.Role;
        label_Coin.text = Utilities.ShowLongMoney(roleinfo.Money);
        label_Diamonds.text = Utilities.ShowLongMoney(roleinfo.Gold);
        Singleton<MessageController>.Instance.AddNotification("game_result_role_info", RefreshRoleInfo);
    }
    
    /// <summary>
    /// Creates one InteractActionItem under GridContent for each prototype returned by the module,
    /// then repositions the grid once at the end.
    /// </summary>
    private void InitialContent(List<List<InteractPrototype>> group)
    {
        var listDatas = _module.GetAllInteractAction();
        for (int i = 0; i < listDatas.Count; i++)
        {
            GameObject obj = NGUITools.AddChild(GridContent.gameObject, _prefabItem);
            InteractActionItem item = obj.GetComponent<InteractActionItem>();
            item.SetItemData(listDatas[i]);
        }
        GridContent.Reposition();
    }

    public void SwitchStatus()
    {
        // IsShow decides the tween direction, so it must be updated each time the tween is played.
        if (IsShow)
        {
            TwnPosition.PlayReverse();
            IsShow = false;
        }
        else
        {
            TwnPosition.PlayForward();
            IsShow = true;
        }
    }

    private void BtnHide_Exit(ButtonScript obj, object args, object param1, object param2)
    {
        SwitchStatus();

    }

    public void Release()
    {
        Singleton<MessageController>.Instance.RemoveNotification("game_result_role_info", RefreshRoleInfo);
    }

    private void RefreshRoleInfo(Notification notify)
    {
        RoleInfo roleinfo = playerModule.Role;
        label_Coin.text = Utilities.ShowLongMoney(roleinfo.Money);
        label_Diamonds.text = Utilities.ShowLongMoney(roleinfo.Gold);
    }
}
