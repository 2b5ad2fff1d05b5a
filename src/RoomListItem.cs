/*
 * One row of the room list. Given a RoomData, it shows the room's ID, name, player count, owner,
 * status, lock and identity icons. Tapping it then either joins directly or opens the password
 * prompt. Given any other value, it shows a loading state and asks the owning RoomListUI to fetch
 * the list at the index that value parses to. Initial must be called first, because it supplies
 * the identity item prefab and wires the tap.
 */
using System.Collections.Generic;

using UnityEngine;

public class RoomListItem : ListItemBase
{
    public UILabel LabRoomName;
    public UILabel LabPlayerName;
    public UILabel LabRoomStatus;
    public UILabel LabPlayerCount;
    public UITexture TexPlayerIcon;
    public UIGrid GridIdentities;
    public GameObject ObjLock;
    public UISprite ObjEvent;
    public UISprite SprSpecial;
    public GameObject ObjEnable;
    public GameObject ObjLoad;
    private GameObject _prefabItem;
    private RoomData _data;
    readonly List<RoomCIdentityItem> _listItem = new List<RoomCIdentityItem>();

    public void Initial(GameObject obj)
    {
        _prefabItem = obj;
        UIExtraManager.SetButtonEventHandler(ObjEvent.gameObject, EnumButtonEvent.OnClick, ObjEvent_OnClick, null, null);
    }
    
    /// <summary>
    /// 点击背后的
    /// 如果有密码则打开界面
    /// 如果没有密码则直接进入
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="args"></param>
    /// <param name="param1"></param>
    /// <param name="param2"></param>
    void ObjEvent_OnClick(ButtonScript obj, object args, object param1, object param2)
    {
        // Rooms flagged with a password open RoomEnterUI with this room; other rooms are joined at
        // once with an empty password.
        if (_data.HasPassword)
        {
            UIManager.Instance.OpenMutexUI(false, EnumUIType.theRoomEnterUI, _data);
        }
        else
        {
            RoomModule module = ModuleManager.Instance.GetModule<RoomModule>();
            module.SendAddRoomMessage(_data.RoomID, string.Empty);
        }

    }


    public override void SetItemCellData(object data, Component manager)
    {
        base.SetItemCellData(data, manager);
        var roomData = data as RoomData;
        if (roomData != null)
        {
            SetItemData(roomData);
            NGUITools.SetActive(ObjEnable, true); ;
            NGUITools.SetActive(ObjLoad, false);
            // Highlighted only when this room's ID matches the room module's special ID.
            NGUITools.SetActive(SprSpecial.gameObject, roomData.RoomID == RoomModule.Instance.SpecialId);
        }
        else
        {
            NGUITools.SetActive(ObjEnable, false);
            NGUITools.SetActive(ObjLoad, true);
            // A placeholder row's value must parse as an int; for example, a value of 20 requests
            // the list from index 20.
            var index = int.Parse(data.ToString());
            var roomManager = manager as RoomListUI;
            roomManager.SendMsgGetRoomList(index);
            NGUITools.SetActive(SprSpecial.gameObject, false);

        }
        // Even and odd rows alternate between two background sprites.
        if (ItemIndex % 2 == 0)
        {
            ObjEvent.spriteName = "lrs_ui_fangjianshendi";
        }
        else
        {
            ObjEvent.spriteName = "lrs_ui_fangjianqiandi";
        }
        // Identity icons are rebuilt only for real rooms, so loading rows keep whatever items they
        // already had.
        if (roomData != null)
        {
            List<IdentityData> listIdents = RoomHelp.GetShowIdentites(roomData.RoomNum, false);
            Utilities.SetListData(_listItem, listIdents, EventGetItem, EventSetData);
            GridIdentities.Reposition();
        }
    }

    private void EventSetData(RoomCIdentityItem arg1, IdentityData arg2)
    {
        arg1.SetItemData(arg2);
    }

    private RoomCIdentityItem EventGetItem()
    {
        GameObject obj = NGUITools.AddChild(GridIdentities.gameObject, _prefabItem);
        return obj.GetComponent<RoomCIdentityItem>();

    }
    public void SetItemData(RoomData data)
    {
        _data = data;
        LabRoomName.text = "[" + data.RoomID + "]      " + data.RoomName;
        // Shows the current count over the maximum for the room size; for example, 5 players in a
        // room of 9 shows "5/9".
        LabPlayerCount.text = data.RoleNum + "/" + RoomHelp.GetMaxPlayerNumber(data.RoomNum);
        LabPlayerName.text = data.Owner.Name;
        LabRoomStatus.text = GameLanguageHelp.GetLangRoomStatus(data.Status);
        GameIconNameTools.SetPlayerIcon(TexPlayerIcon, data.Owner, true);
        // The lock icon follows whether RoomPass is non-empty.
        NGUITools.SetActive(ObjLock, !string.IsNullOrEmpty(data.RoomPass));
    }
}
