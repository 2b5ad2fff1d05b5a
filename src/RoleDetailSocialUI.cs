/*
 * Social panel of the role detail view. SetItemData fills the name, ID, level, charm, mood, icon,
 * frame and record text, then branches on whether the role is the local player. For oneself, the
 * age, area and constellation labels become clickable and open the shared ExPopupList, and the
 * mood can be edited. For others, read-only labels show the same fields, and an add or delete
 * friend button appears depending on friendship. Each edit records its kind in _curType and goes
 * to ChangeSocialInfo, which sends a change message; a "roledetail_changeInfo" notification
 * redraws the panel while it is enabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoleDetailSocialUI : MonoBehaviour,IRoleDetailSub
{
    public UILabel LabName;
    public UILabel LabID;
    public UILabel LabArea;
    public UILabel LabAge;
    public UILabel LabSex;
    public UILabel LabLevel;
    public UILabel LabConstellation;
    public UILabel LabAreaOther;
    public UILabel LabAgeOther;
    public UILabel LabConstellationOther;
    public UITexture TexGender;
    public UISprite SprFrame;
    public UIInput InputMood;
    public UIButton BtnAddition;
    public UIButton BtnDelete;
    public UIButton BtnMood;
    public UIButton BtnMoodOk;
    public UIButton BtnRecord;
    public UITexture TexIcon;
    public UILabel LabGameRes;
    public UILabel LabCharm;
    public GameObject ObjSetArea;
    public GameObject ObjSetAge;
    public GameObject ObjSetCon;
    public ExPopupListTool ExPopupList;
    /// <summary>
    /// Kind of edit in progress, set by each click handler before the popup or mood confirm and
    /// read by ChangeSocialInfo.
    /// </summary>
    private EnumPopupType _curType;
    /// <summary>
    /// Mood as last loaded, used to skip sending an unchanged mood.
    /// </summary>
    private string _mood;

    private RoleDetailModule _module
    {
        // Looks the module up again on every read.
        get { return ModuleManager.Instance.GetModule<RoleDetailModule>(); }
    }

    public void SetItemData(RoleInfo info)
    {
        // Hides any popup still open from a previous display.
        NGUITools.SetActive(ExPopupList.gameObject, false);
        LabName.text = info.Name;
        LabID.text = GameLanguageHelp.GetLangID(info.RoleID);
        LabLevel.text = info.Level;
        LabCharm.text = info.Charm.ToString();
        InputMood.value = info.SocialData.Mood;
        _mood = info.SocialData.Mood;

        GameIconNameTools.SetGender(TexGender, info.Sex);
        GameIconNameTools.SetPlayerIcon(TexIcon, info,true);
        GameIconNameTools.SetPlayerFrame(SprFrame, info);

        RefreshData(info);
        // isSelf is true when this profile belongs to the local player.
        bool isSelf = info.RoleID == PlayerModule.Instance.Role.RoleID;
        // Only the local player can click age, area and constellation; the Other labels replace
        // them for everyone else.
        LabAge.GetComponent<BoxCollider>().enabled = isSelf;
        LabArea.GetComponent<BoxCollider>().enabled = isSelf;
        LabConstellation.GetComponent<BoxCollider>().enabled = isSelf;
        // The mood input stays locked for everyone until BtnMood_Click unlocks it.
        InputMood.GetComponent<BoxCollider>().enabled = false;
        NGUITools.SetActive(ObjSetAge.gameObject, isSelf);
        NGUITools.SetActive(ObjSetArea.gameObject, isSelf);
        NGUITools.SetActive(ObjSetCon.gameObject, isSelf);

        NGUITools.SetActive(LabAgeOther.gameObject, !isSelf);
        NGUITools.SetActive(LabAreaOther.gameObject, !isSelf);
        NGUITools.SetActive(LabConstellationOther.gameObject, !isSelf);
        if (isSelf)
        {
            NGUITools.SetActive(BtnDelete.gameObject, false);
            NGUITools.SetActive(BtnAddition.gameObject, false);
            NGUITools.SetActive(BtnMoodOk.gameObject, false);
            NGUITools.SetActive(BtnMood.gameObject, true);
            NGUITools.SetActive(BtnRecord.gameObject, true);

            // Click handlers for the editable fields are attached only in this self branch.
            UIExtraManager.SetButtonEventHandler(LabAge.gameObject, EnumButtonEvent.OnClick, LabAge_Click, null, null);
            UIExtraManager.SetButtonEventHandler(LabArea.gameObject, EnumButtonEvent.OnClick, LabArea_Click, null, null);
            UIExtraManager.SetButtonEventHandler(LabConstellation.gameObject, EnumButtonEvent.OnClick, LabConstellation_Click, null, null);
            UIExtraManager.SetButtonEventHandler(BtnMood.gameObject, EnumButtonEvent.OnClick, BtnMood_Click, null, null);
            UIExtraManager.SetButtonEventHandler(BtnMoodOk.gameObject, EnumButtonEvent.OnClick, BtnMoodOk_Click, null, null);
            UIExtraManager.SetButtonEventHandler(BtnRecord.gameObject, EnumButtonEvent.OnClick, BtnRecordOnClick, null, null);
            LabAge.text = info.SocialData.Age.ToString();
            LabArea.text = GameLanguageHelp.GetLangArea(info.SocialData.AreaId);
            LabConstellation.text = GameLanguageHelp.GetLangConstellation(info.SocialData.ConstellationId);
        }
        else
        {
            LabAgeOther.text = info.SocialData.Age.ToString();
            LabAreaOther.text = GameLanguageHelp.GetLangArea(info.SocialData.AreaId);
            LabConstellationOther.text = GameLanguageHelp.GetLangConstellation(info.SocialData.ConstellationId);
            NGUITools.SetActive(BtnRecord.gameObject, false);
            NGUITools.SetActive(BtnMood.gameObject, false);
            NGUITools.SetActive(BtnMoodOk.gameObject, false);
            // Friendship comes from FriendModule's list at the time of this call; only one of the
            // two buttons is shown and wired.
            var isFriend = FriendModule.Instance.GetFriend(info.RoleID) != null;
            NGUITools.SetActive(BtnAddition.gameObject, !isFriend);
            NGUITools.SetActive(BtnDelete.gameObject, isFriend);
            if (isFriend)
            {
                // The shown RoleInfo travels as param1, which the handler reads.
                UIExtraManager.SetButtonEventHandler(BtnDelete.gameObject, EnumButtonEvent.OnClick, BtnDelete_Click, info, null);
            }
            else
            {
                UIExtraManager.SetButtonEventHandler(BtnAddition.gameObject, EnumButtonEvent.OnClick, BtnAddition_Click, info, null);
            }
        }

    }

    private void LabAge_Click(ButtonScript obj, object args, object param1, object param2)
    {
        _curType = EnumPopupType.Age;
        // The popup opens at the clicked label's world position.
        SetPopData(_module.GetAllAge(), LabAge.transform.position);
    }

    /// <summary>
    /// 刷新游戏战绩
    /// </summary>
    private void RefreshData(RoleInfo info)
    {
        var lose = info.LoseTime;
        var win = info.WinTime;
        var all = (lose + win);
        var str = string.Empty;
        // No games gives the no-data text. Otherwise, 3 wins and 1 loss give "3/4" with a 75.00%
        // rate, while zero wins skip the division and show 0%.
        if (all == 0)
        {
            str = "暂无数据";
        }
        else
        {
            str = win + "/" + all;
            if (win == 0)
            {
                str += " ( 胜率 0%)";
            }
            else
            {
                // Multiplying by 1.0f makes the division floating point; integer division would
                // give 0 whenever there is any loss.
                str += " ( 胜率 " + ((win * 1.0f / all) * 100f).ToString("0.00") + "%)";
            }
        }
        LabGameRes.text = str;
    }
    /// <summary>
    /// 设置pop数据
    /// </summary>
    /// <param name="list"></param>
    /// <param name="pos"></param>
    private void SetPopData(List<object> list, Vector3 pos)
    {
        NGUITools.SetActive(ExPopupList.gameObject,true);
        // The position is set before Initial, which shifts the tool up from it for the top pivot.
        ExPopupList.transform.position = pos;
        ExPopupList.Initial(list, EventCallBack, UIWidget.Pivot.Top);
    }

    private void EventCallBack(object obj)
    {
        // Popup entries are expected to be ExpopuListData; only their Data reaches
        // ChangeSocialInfo.
        ExpopuListData data = obj as ExpopuListData;
        ChangeSocialInfo(data.Data);
    }

    private void LabArea_Click(ButtonScript obj, object args, object param1, object param2)
    {
        _curType = EnumPopupType.Area;
        SetPopData(_module.GetAllArea(), LabArea.transform.position);
    }

    private void LabConstellation_Click(ButtonScript obj, object args, object param1, object param2)
    {

        _curType = EnumPopupType.Constellation;
        SetPopData(_module.GetAllConstellation(), LabConstellation.transform.position);
    }
    private void BtnMood_Click(ButtonScript obj, object args, object param1, object param2)
    {
        NGUITools.SetActive(BtnMoodOk.gameObject, true);
        NGUITools.SetActive(BtnMood.gameObject, false);
        InputMood.GetComponent<BoxCollider>().enabled = true;
        // Selecting the input puts focus in it so typing can start at once.
        InputMood.isSelected = true;
    }

    private void BtnMoodOk_Click(ButtonScript obj, object args, object param1, object param2)
    {
        // Setting Mood here makes ChangeSocialInfo send the text as the mood.
        _curType = EnumPopupType.Mood;
        NGUITools.SetActive(BtnMoodOk.gameObject, false);
        NGUITools.SetActive(BtnMood.gameObject, true);
        InputMood.GetComponent<BoxCollider>().enabled = false;
        // Compares with the mood loaded by SetItemData, so confirming without edits sends nothing.
        if (_mood != InputMood.value)
        {
            ChangeSocialInfo(InputMood.value);
        }

    }



    /// <summary>
    /// Which social field a popup or the mood box edits.
    /// </summary>
    public enum EnumPopupType
    {
        Age,
        Area,
        Constellation,
        Mood,
    }

    // 修改玩家信息 age areaId constellationId  mood
    public void ChangeSocialInfo(object info)
    {
        RoleDetailModule module = ModuleManager.Instance.GetModule<RoleDetailModule>();
        // Only the field matching _curType carries a value; the others are sent as 0 or empty. Age
        // entries are parsed from their text, while area and constellation entries must be
        // AreaPrototype or ConstellationPrototype.
        switch (_curType)
        {
            case EnumPopupType.Age:
                module.SendMsgChangeSocialInfo(int.Parse(info.ToString()), 0, 0, string.Empty);
                break;
            case EnumPopupType.Area:
                var area = info as AreaPrototype;
                module.SendMsgChangeSocialInfo(0, area.serverId, 0, string.Empty);
                break;
            case EnumPopupType.Constellation:
                var constellation = info as ConstellationPrototype;
                module.SendMsgChangeSocialInfo(0, 0, constellation.serverId, string.Empty);
                break;
            case EnumPopupType.Mood:
                module.SendMsgChangeSocialInfo(0, 0, 0, info.ToString());
                break;
        }
        // The popup closes after any change, including a mood change where it was not open.
        NGUITools.SetActive(ExPopupList.gameObject, false);
    }

    /// <summary>
    /// 删掉好友
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="args"></param>
    /// <param name="param1"></param>
    /// <param name="param2"></param>
    private void BtnDelete_Click(ButtonScript obj, object args, object param1, object param2)
    {
        var data = param1 as RoleInfo;
        // Asks for confirmation first; the RoleInfo goes along so BtnConfire_MsgOK can read it as
        // param1.
        UIPanelManager.Instance.OpenDoubleMessageBox(data.Name + "将从您的好友名单中移除", BtnConfire_MsgOK, BtnConfire_MsgCancel, data, true);
    }

    protected void BtnConfire_MsgOK(ButtonScript obj, object args, object param1, object param2)
    {
        var data = param1 as RoleInfo;
        FriendModule.Instance.SendMsgADS(FriendModule.ActionId.Delete, data.RoleID);
    }

    /// <summary>
    /// Cancel needs no action here.
    /// </summary>
    protected void BtnConfire_MsgCancel(ButtonScript obj, object args, object param1, object param2)
    {
    }

    private void BtnRecordOnClick(ButtonScript obj, object args, object param1, object param2)
    {
        // Closes the role detail window before opening the game record window.
        UIManager.Instance.CloseMutexUI(EnumUIType.theRoleDetailUI);
        UIManager.Instance.OpenMutexUI(false, true, EnumUIType.theGameRecordUI);
    }
    /// <summary>
    /// 添加好友
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="args"></param>
    /// <param name="param1"></param>
    /// <param name="param2"></param>
    private void BtnAddition_Click(ButtonScript obj, object args, object param1, object param2)
    {
        var data = param1 as RoleInfo;
        // Adds at once, with no confirmation step, unlike deletion.
        FriendModule.Instance.SendMsgADS(FriendModule.ActionId.Additon, data.RoleID);
    }

    private void EventChangeInfo(Notification notify)
    {
        // Redraws with the new RoleInfo carried by the notification.
        SetItemData(notify.Content as RoleInfo);
    }

    private void OnEnable()
    {
        // Subscribed only while enabled; OnDisable removes the same handler.
        Singleton<MessageController>.Instance.AddNotification("roledetail_changeInfo", EventChangeInfo);
    }

    private void OnDisable()
    {
        Singleton<MessageController>.Instance.RemoveNotification("roledetail_changeInfo", EventChangeInfo);
    }
}
