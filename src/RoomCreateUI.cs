/*
 * Drives the dialog that creates a room or edits the current one. OnLoad fills the three popups,
 * wires the buttons and popup change events, and loads the identity item prefab. OnLoadData then
 * chooses create or edit by whether a current room exists, and prefills the fields when editing.
 * Changing the player-count popup rebuilds the identity grid, and the create button validates the
 * input before sending either a create or a change message.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 创建游戏房间
/// </summary>
public class RoomCreateUI : BaseUI
{
    public UIButton BtnClose;
    public UIButton BtnCreate;
    public UILabel LabTitle;
    public UIInput InputRoomName;
    public UIInput InputPassword;
    public UIPopupList PopType;
    public UIPopupList PopPlayerNum;
    public UIPopupList PopModel;
    public UIGrid Grid;
    private GameObject _prefab;
    /// <summary>
    /// True when no current room existed at load time. It selects the create or change message and
    /// decides whether the coin check applies.
    /// </summary>
    private bool _isCreate;

    /// <summary>
    /// Identity items are reused across refreshes by Utilities.SetListData, with EventGetItem
    /// supplying new ones.
    /// </summary>
    readonly List<RoomCIdentityItem> _listIdentites = new List<RoomCIdentityItem>();

    public override EnumUIType GetUIType()
    {
        return EnumUIType.theRoomCreateUI;
    }

    #region Mono

    protected override void OnLoad()
    {
        base.OnLoad();

        UIExtraManager.SetUIToMessageBlock(gameObject, ButtonOnClick_Close, true, true, 0.8f);
        UIManager.Instance.Set2Top(gameObject);
        InitialPopupList();
        UIExtraManager.SetButtonEventHandler(BtnClose.gameObject, EnumButtonEvent.OnClick, BtnClose_OnClick, null, null);
        UIExtraManager.SetButtonEventHandler(BtnCreate.gameObject, EnumButtonEvent.OnClick, BtnCreate_OnClick, null, null);
        // This must be loaded before the first grid refresh in OnLoadData, because EventGetItem
        // instantiates it.
        _prefab = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/RoomCIdentityItem") as GameObject;
        EventDelegate.Add(PopPlayerNum.onChange, EventPlayerNum);
        EventDelegate.Add(PopType.onChange, EventPopType);
        EventDelegate.Add(PopModel.onChange, EventPopModel);
    }

    protected override void OnLoadData()
    {
        base.OnLoadData();
        var data = RoomModule.Instance.GetCurrentRoomData;
        if (data == null)
        {
            _isCreate = true;
            LabTitle.text = "创建房间";
        }
        else
        {
            _isCreate = false;
            LabTitle.text = "修改房间";
            InputPassword.value = data.RoomPass;
            InputRoomName.value = data.RoomName;
            PopPlayerNum.keepValue = true;
            // In edit mode the popup selects the room's current player count, converted from
            // RoomNum by RoomHelp.
            PopPlayerNum.value = RoomHelp.GetAllRoomPNum(data.RoomNum);
        }
        // Called directly so the grid matches the selected entry in both modes, including create
        // mode, where no value is assigned here.
        EventPlayerNum();
    }

    protected override void SetUI(params object[] uiParams)
    {
        base.SetUI(uiParams);
    }
    #endregion

    void EventPlayerNum()
    {
        // The popup's data object is cast to RoomIdentityData, and its Type chooses which
        // identities are shown.
        RoomIdentityData item = (RoomIdentityData)PopPlayerNum.data;
        RefreshGridData(item.Type);
    }
    void EventPopType()
    {

    }
    void EventPopModel()
    {

    }

    void BtnCreate_OnClick(ButtonScript obj, object args, object param1, object param2)
    {
        RoomModule module = ModuleManager.Instance.GetModule<RoomModule>();
        string roomName = InputRoomName.value;
        string pass = InputPassword.value;
        // Validation stops at the first rule that fails and shows a tip. The name is required and
        // must be 4 to 20 characters, so a 3-character name is rejected at the minimum check.
        if (string.IsNullOrEmpty(roomName))
        {
            UIPanelManager.Instance.OpenMessageTips("房间名称不能为空", 3);
            return;
        }
        if (roomName.Length < 4)
        {
            UIPanelManager.Instance.OpenMessageTips("房间名称最少为4个字", 3);
            return;
        }
        if (roomName.Length > 20)
        {
            UIPanelManager.Instance.OpenMessageTips("房间名称长度最长20个字", 3);
            return;
        }
        // An empty password is allowed, but a non-empty one must be 4 to 10 characters, so 11
        // characters fails.
        if (!string.IsNullOrEmpty(pass))
        {
            if (pass.Length < 4)
            {
                UIPanelManager.Instance.OpenMessageTips("房间密码最少为4个字", 3);
                return;
            }
            if (pass.Length > 10)
            {
                UIPanelManager.Instance.OpenMessageTips("房间密码长度最长10个字", 3);
                return;
            }
        }
        RoomIdentityData data = PopPlayerNum.data as RoomIdentityData;
        // The room size is sent as the numeric value of the MatchGameType, written as a string.
        string roomNum = ((int)data.Type).ToString();
        if (_isCreate)
        {
            PlayerModule player = ModuleManager.Instance.GetModule<PlayerModule>();
            // Only creation costs coins. If the configured create cost exceeds the role's money, a
            // tip shows the required amount in red markup and nothing is sent.
            if (player.loginInfo.createRoomCoin > player.Role.Money)
            {
                UIPanelManager.Instance.OpenMessageTips("至少需要[ff0000]" + player.loginInfo.createRoomCoin + "[-]金币才能创建房间", 3);
                return;
            }
            module.SendCreateRoomMessage(roomName, pass, roomNum);
        }
        else
        {
            module.SendChangeRoomInfoMessage(roomName, pass, roomNum);
        }

    }

    void RefreshGridData(MatchGameType type)
    {
        // Rebuilds the identity list for the chosen type, then repositions the grid so the layout
        // matches the new number of items.
        List<IdentityData> identitys = RoomHelp.GetShowIdentites(type, false);
        Utilities.SetListData(_listIdentites, identitys, EventGetItem, EventCallback);
        Grid.Reposition();
    }

    private void EventCallback(RoomCIdentityItem arg1, IdentityData arg2)
    {
        arg1.SetItemData(arg2.Identity, arg2.Num);
    }

    private RoomCIdentityItem EventGetItem()
    {
        GameObject obj = NGUITools.AddChild(Grid.gameObject, _prefab);
        return obj.GetComponent<RoomCIdentityItem>();
    }



    void InitialPopupList()
    {
        // The model and type popups use the dictionary keys as entries. The player-count popup
        // gets the values as objects through Utilities.SetPopListData.
        List<string> listModel = new List<string>();
        List<string> listType = new List<string>();
        List<object> listPlayerNum = new List<object>();
        foreach (var item in RoomHelp.GetAllRoomModel())
        {
            listModel.Add(item.Key);
        }
        foreach (var item in RoomHelp.GetAllRoomType())
        {
            listType.Add(item.Key);
        }
        foreach (var item in RoomHelp.GetAllRoomPNum())
        {
            listPlayerNum.Add(item.Value);
        }
        SetPopupListData(PopModel, listModel);
        SetPopupListData(PopType, listType);
        Utilities.SetPopListData(PopPlayerNum, listPlayerNum);
    }

    /// <summary>
    /// Replaces all entries and selects the first one. The list must be non-empty, because list[0]
    /// is read.
    /// </summary>
    public static void SetPopupListData(UIPopupList item, List<string> list)
    {
        item.Clear();
        foreach (var key in list)
        {
            item.AddItem(key);
        }
        item.keepValue = true;
        item.Set(list[0], true);
    }

    #region 界面背景点击事件

    void BtnClose_OnClick(ButtonScript obj, object args, object param1, object param2)
    {
        UIManager.Instance.CloseMutexUI(GetUIType());
    }

    void ButtonOnClick_Close(GameObject go)
    {
        UIManager.Instance.CloseMutexUI(GetUIType());
    }
    #endregion
}
