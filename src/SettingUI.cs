/*
 * Settings window that loads values from SettingManager into sliders, popups and an auto-refuse
 * checkbox. Slider and popup changes are written back at once, and the music and sound sliders
 * also change the live audio volumes. The auto-refuse flag is kept only in a local copy until
 * Apply. Apply sends it to the server only when it differs from the stored setting; closing
 * through the blocking background skips that. Switching account and exiting both ask for
 * confirmation first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SettingUI : BaseUI
{
    /// <summary>
    /// 应用
    /// </summary>
    public UIButton BtnApply;
    /// <summary>
    /// 退出游戏
    /// </summary>
    public UIButton BtnExit;
    /// <summary>
    /// 切换账号
    /// </summary>
    public UIButton BtnSwitchAccount;
    /// <summary>
    /// 自动拒绝好友请求
    /// </summary>
    public UIButton BtnAutoAgree;
    /// <summary>
    /// 背景音乐
    /// </summary>
    public UISlider SliderMusic;
    /// <summary>
    /// 游戏音效
    /// </summary>
    public UISlider SliderSound;
    /// <summary>
    /// 游戏画质
    /// </summary>
    public UISlider SliderQuality;
    /// <summary>
    /// 开局选择的人数
    /// </summary>
    public UIPopupList PopMatchType;
    /// <summary>
    /// 系统配音
    /// </summary>
    public UIPopupList PopDubs;
    /// <summary>
    /// 账号
    /// </summary>
    public UILabel LabAccount;
    /// <summary>
    /// 自动拒绝检查框
    /// </summary>
    public GameObject ObjAuto;

    /// <summary>
    /// Local working copy of the auto-refuse setting. It is read once in OnLoad and changed only by
    /// the checkbox button.
    /// </summary>
    private bool _autoRefuseFriend;
    public override EnumUIType GetUIType()
    {
        return EnumUIType.theSettingUI;
    }

    protected override void OnLoad()
    {
        base.OnLoad();
        // The first argument registers ButtonOnClick_Close for the blocking background. That path
        // closes the window without the Apply comparison.
        UIExtraManager.SetUIToMessageBlock(this.gameObject, ButtonOnClick_Close, true, true, 0.8f);
        UIExtraManager.SetButtonEventHandler(BtnApply.gameObject, EnumButtonEvent.OnClick, BtnApply_Click, null, null);
        UIExtraManager.SetButtonEventHandler(BtnExit.gameObject, EnumButtonEvent.OnClick, BtnExit_Click, null, null);
        UIExtraManager.SetButtonEventHandler(BtnSwitchAccount.gameObject, EnumButtonEvent.OnClick, BtnSwitchAccount_Click, null, null);
        UIExtraManager.SetButtonEventHandler(BtnAutoAgree.gameObject, EnumButtonEvent.OnClick, BtnAutoAgree_Click, null, null);

        _autoRefuseFriend = Singleton<SettingManager>.Instance.AutoRefuseFriend;

    }

    protected override void OnLoadData()
    {
        base.OnLoadData();

        RefreshAutoRefuseFriend();
        InitialMatchList(Singleton<SettingManager>.Instance.GetMatchGameType());
        InitialDubs();

        LabAccount.text = Singleton<SettingManager>.Instance.GetValue(EnumSettingType.UserName);

        // GetValue falls back to 1 when a setting has no stored value, so new users start at full
        // volume and full quality.
        SliderMusic.value = GetValue(EnumSettingType.Music);
        SliderSound.value = GetValue(EnumSettingType.Sound);
        SliderQuality.value = GetValue(EnumSettingType.GameQuality);

        // The handlers are attached only after the initial values are assigned, so loading the
        // values does not call them and write them straight back.
        EventDelegate.Add(SliderMusic.onChange, EventSliderMusicOnChange);
        EventDelegate.Add(SliderSound.onChange, SliderSoundOnChange);
        EventDelegate.Add(SliderQuality.onChange, SliderQualityOnChange);
        EventDelegate.Add(PopMatchType.onChange, EventPlayerNum);
        EventDelegate.Add(PopDubs.onChange, EventDubsChange);
    }

    /// <summary>
    /// 初始化开局玩家数量
    /// </summary>
    /// <param name="type"></param>
    private void InitialMatchList(MatchGameType type)
    {

        List<object> list = new List<object>();
        string defaultValue = string.Empty;
        // Each RoomIdentityData becomes a popup item. The entry whose Type matches the saved match
        // type supplies the initial text.
        foreach (var item in RoomHelp.GetAllRoomPNum())
        {
            list.Add(item.Value);
            if (type == item.Value.Type)
                defaultValue = item.Value.ToString();
        }
        Utilities.SetPopListData(PopMatchType, list);
        PopMatchType.value = defaultValue;
    }

    private void InitialDubs()
    {
        // The stored audio type is an int that defaults to 0 and is cast straight to the enum.
        EnumSystemAudioType currentType = (EnumSystemAudioType)Singleton<SettingManager>.Instance.GetIntValue(EnumSettingType.SystemAudioType, 0);
        PopDubs.Clear();
        // Adds one item for every enum member, labelled through the language helper, with the enum
        // value as its data. The popup is then selected by label.
        foreach (var item in Enum.GetValues(typeof(EnumSystemAudioType)))
        {
            EnumSystemAudioType type = (EnumSystemAudioType)item;
            PopDubs.AddItem(GameLanguageHelp.GetLangSystemAudioType(type), type);
        }
        PopDubs.keepValue = true;
        PopDubs.value = GameLanguageHelp.GetLangSystemAudioType(currentType);
    }
    /// <summary>
    /// 刷新滑条
    /// </summary>
    public void RefreshSlider()
    {
        SliderMusic.ForceUpdate();
        SliderQuality.ForceUpdate();
        SliderSound.ForceUpdate();
    }

    /// <summary>
    /// Each change saves the slider value right away and applies it to the background audio source.
    /// </summary>
    private void EventSliderMusicOnChange()
    {
        SetValue(EnumSettingType.Music, SliderMusic.value);
        AudioManager.Instance.SetBackgroundAudioSourceVolume(SliderMusic.value);
    }

    private void SliderSoundOnChange()
    {
        SetValue(EnumSettingType.Sound, SliderSound.value);
        AudioManager.Instance.SetEffectAudioSourceVolume(SliderSound.value);
    }

    private void SliderQualityOnChange()
    {
        SetValue(EnumSettingType.GameQuality, SliderQuality.value);
    }

    private void EventPlayerNum()
    {
        // The selected item's data is the RoomIdentityData added in InitialMatchList. Its Type is
        // saved as an int string, for example 2 is saved as "2".
        MatchGameType num = (PopMatchType.data as RoomIdentityData).Type;
        Singleton<SettingManager>.Instance.SetValue(EnumSettingType.MacthType, (int)num + string.Empty);
    }

    private void EventDubsChange()
    {
        EnumSystemAudioType type = (EnumSystemAudioType)PopDubs.data;
        Singleton<SettingManager>.Instance.SetValue(EnumSettingType.SystemAudioType, (int)type + string.Empty);
    }

    private float GetValue(EnumSettingType type)
    {
        return Singleton<SettingManager>.Instance.GetFloatValue(type, 1);
    }

    private void SetValue(EnumSettingType type, float value)
    {
        // Floats are stored as strings by concatenation, for example 0.5 is stored as "0.5".
        Singleton<SettingManager>.Instance.SetValue(type, value + string.Empty);
    }

    /// <summary>
    /// 刷新自动拒绝好友
    /// </summary>
    private void RefreshAutoRefuseFriend()
    {
        Utilities.SetActive(ObjAuto, _autoRefuseFriend);
    }
    /// <summary>
    /// 应用
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="args"></param>
    /// <param name="param1"></param>
    /// <param name="param2"></param>
    private void BtnApply_Click(ButtonScript obj, object args, object param1, object param2)
    {
        // Sends the toggle request only if the local flag differs from the stored one. Flipping
        // the checkbox twice therefore sends nothing.
        if (_autoRefuseFriend != Singleton<SettingManager>.Instance.AutoRefuseFriend)
        {
            ModuleManager.Instance.GetModule<GameModule>().SendAutoRefuseFriend();
        }
        UIManager.Instance.CloseMutexUI(GetUIType());
    }

    /// <summary>
    /// 自动拒绝好友
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="args"></param>
    /// <param name="param1"></param>
    /// <param name="param2"></param>
    private void BtnAutoAgree_Click(ButtonScript obj, object args, object param1, object param2)
    {
        // Changes only the local flag and the checkbox display. The server hears about it in
        // BtnApply_Click.
        _autoRefuseFriend = !_autoRefuseFriend;

        RefreshAutoRefuseFriend();
    }

    /// <summary>
    /// 切换账号
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="args"></param>
    /// <param name="param1"></param>
    /// <param name="param2"></param>
    private void BtnSwitchAccount_Click(ButtonScript obj, object args, object param1, object param2)
    {
        // Opens a two-button prompt. SwitchAccount_MsgOK runs only if the user confirms.
        UIPanelManager.Instance.OpenDoubleMessageBox("是否要切换账号？", SwitchAccount_MsgOK);
    }

    private void SwitchAccount_MsgOK(ButtonScript obj, object args, object param1, object param2)
    {
        // Sends a QuitLogin message with an empty JSON body.
        Singleton<GameNet>.Instance.Send(MessageID.QuitLogin, new JSONObject());
    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="args"></param>
    /// <param name="param1"></param>
    /// <param name="param2"></param>
    private void BtnExit_Click(ButtonScript obj, object args, object param1, object param2)
    {
        UIPanelManager.Instance.OpenDoubleMessageBox("是否要退出游戏？", Exit_MsgOK);
    }

    private void Exit_MsgOK(ButtonScript obj, object args, object param1, object param2)
    {
        Game.Instance.GameQuit();
    }
    void ButtonOnClick_Close(GameObject go)
    {
        UIManager.Instance.CloseMutexUI(GetUIType());
    }

    protected override void OnRelease()
    {
        base.OnRelease();
        // Detaches the handlers attached in OnLoadData.
        EventDelegate.Remove(SliderMusic.onChange, EventSliderMusicOnChange);
        EventDelegate.Remove(SliderSound.onChange, SliderSoundOnChange);
        EventDelegate.Remove(SliderQuality.onChange, SliderQualityOnChange);
        EventDelegate.Remove(PopMatchType.onChange, EventPlayerNum);
    }
}
