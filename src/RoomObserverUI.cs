/*
 * Observer list panel drawn from RoomModule's current room. It shows one name per line and, using
 * CanUseRoom as the test for holding a seat, shows only the switch button that fits the local
 * player. It is drawn when its data loads and on each "room_data_refresh" notification; the switch
 * handlers only send requests and do not redraw. The listener is added in OnLoad and removed in
 * OnRelease.
 */
using System.Collections.Generic;

/// <summary>
/// 旁观列表（Panel_RoomObserverUI）：列出房间的旁观者，
/// 座位上的玩家可切换为旁观，旁观者可切换回座位；随 "room_data_refresh" 刷新
/// </summary>
public class RoomObserverUI : BaseUI
{
    public UIButton BtnClose;
    public UIButton BtnSwitchObserver;
    public UIButton BtnSwitchGame;
    public UILabel LabObservers;

    public override EnumUIType GetUIType()
    {
        return EnumUIType.theRoomObserverUI;
    }

    protected override void OnLoad()
    {
        base.OnLoad();
        // The panel is raised to the top once, when it loads, not on each refresh.
        UIManager.Instance.Set2Top(gameObject);
        UIExtraManager.SetButtonEventHandler(BtnClose.gameObject, EnumButtonEvent.OnClick, BtnClose_Click);
        UIExtraManager.SetButtonEventHandler(BtnSwitchObserver.gameObject, EnumButtonEvent.OnClick, BtnSwitchObserver_Click);
        UIExtraManager.SetButtonEventHandler(BtnSwitchGame.gameObject, EnumButtonEvent.OnClick, BtnSwitchGame_Click);
        Singleton<MessageController>.Instance.AddNotification("room_data_refresh", EventRefreshRoom);
    }

    protected override void OnLoadData()
    {
        base.OnLoadData();
        // Passing null works because EventRefreshRoom ignores its argument and reads RoomModule
        // directly.
        EventRefreshRoom(null);
    }

    /// <summary>
    /// 每个旁观者一行名字；按自己是否在座位上显示切换按钮
    /// </summary>
    void EventRefreshRoom(Notification notify)
    {
        // A current room must exist whenever the panel loads or refreshes.
        List<BattlePlayerData> observers = RoomModule.Instance.GetCurrentRoomData.GetObservers();
        string text = string.Empty;
        for (int i = 0; i < observers.Count; i++)
        {
            text += observers[i].Name + "\n";
        }
        LabObservers.text = text;
        // isPlayer drives both buttons in opposite ways, so exactly one switch button is visible
        // after every refresh.
        bool isPlayer = RoomModule.Instance.CanUseRoom();
        Utilities.SetActive(BtnSwitchObserver.gameObject, isPlayer);
        Utilities.SetActive(BtnSwitchGame.gameObject, !isPlayer);
    }

    void BtnSwitchObserver_Click(ButtonScript obj, object args, object param1, object param2)
    {
        RoomModule.Instance.SendSwitchObserver();
    }

    void BtnSwitchGame_Click(ButtonScript obj, object args, object param1, object param2)
    {
        RoomModule.Instance.SendSwitchGame();
    }

    void BtnClose_Click(ButtonScript obj, object args, object param1, object param2)
    {
        UIManager.Instance.CloseMutexUI(GetUIType());
    }

    protected override void OnRelease()
    {
        Singleton<MessageController>.Instance.RemoveNotification("room_data_refresh", EventRefreshRoom);
        base.OnRelease();
    }
}
