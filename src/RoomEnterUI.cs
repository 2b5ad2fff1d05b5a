/*
 * Password prompt for joining a room. SetUI receives the room as the first UI parameter, and it
 * must run before OnLoadData builds the title as "[ID] Name". OK sends a join request with the
 * typed password and closes the dialog at once, while cancel and background taps only close it.
 */
using UnityEngine;

/// <summary>
/// 进入房间 密码输入界面
/// </summary>
public class RoomEnterUI : BaseUI
{
    public UIInput InputPassword;
    public UIButton BtnOk;
    public UIButton BtnCancel;
    public UILabel LabTitle;
    private RoomData _data;
    public override EnumUIType GetUIType()
    {
        return EnumUIType.theRoomEnterUI;
    }



    #region Mono
    protected override void OnLoad()
    {
        base.OnLoad();
        UIManager.Instance.Set2Top(gameObject);
        UIExtraManager.SetButtonEventHandler(BtnOk.gameObject, EnumButtonEvent.OnClick, BtnOk_OnClick, null, null);
        UIExtraManager.SetButtonEventHandler(BtnCancel.gameObject, EnumButtonEvent.OnClick, BtnCancel_OnClick, null, null);
        UIExtraManager.SetUIToMessageBlock(gameObject, BtnClose_OnClick, true, true, 0.8f);
    }
    protected override void SetUI(params object[] uiParams)
    {
        base.SetUI(uiParams);
        // The stored room supplies both the title and the ID used in the join request.
        _data = uiParams[0] as RoomData;
    }

    protected override void OnLoadData()
    {
        base.OnLoadData();
        LabTitle.text = "[" + _data.RoomID + "] " + _data.RoomName;
    }
    #endregion

    void BtnOk_OnClick(ButtonScript obj, object args, object param1, object param2)
    {

        RoomModule module = ModuleManager.Instance.GetModule<RoomModule>();
        module.SendAddRoomMessage(_data.RoomID, InputPassword.value);
        UIManager.Instance.CloseMutexUI(GetUIType());
    }

    void BtnCancel_OnClick(ButtonScript obj, object args, object param1, object param2)
    {
        UIManager.Instance.CloseMutexUI(GetUIType());
    }
    /// <summary>
    /// 关闭界面
    /// </summary>
    /// <param name="obj"></param>
    private void BtnClose_OnClick(GameObject obj)
    {
        UIManager.Instance.CloseMutexUI(GetUIType());
    }

}
