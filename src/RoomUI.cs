/*
 * Drives the in-room screen for a hidden-role party game, covering the waiting lobby, night and
 * day phases, mic turns, the identity card and chat channels. OnLoad subscribes handlers to
 * MessageController notifications and wires NGUI buttons, and OnRelease removes the same
 * subscriptions and cancels pending Invokes. SetUI reads the relogin flag before OnLoadData uses
 * it to rebuild game state. Handlers share a few fields: currentChannel filters incoming chat,
 * currentHight tracks which chat panel is slid out, actionTime is set by phase notifications and
 * counted down by one-second ticks, and isActionUIClosed decides whether the action panel may be
 * reopened.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// A BaseUI screen identified by EnumUIType.theRoomUI. Its inspector fields must be assigned,
/// because OnLoad attaches click handlers to them without null checks.
/// </summary>
public class RoomUI : BaseUI
{
    // 房间信息
    public UILabel label_RoomName;
    public UILabel label_RoleNumber;
    public UILabel labelSayTime;
    public UITexture TexIcon;
    public GameObject ObjRoomLock;
    public UIGrid GridIdentites;
    public UIButton BtnDetail;
    public UIButton BtnReady;
    public UIButton BtnCancelReady;
    public UIButton BtnInviteFirend;
    public UIButton BtnSetting;
    public UIButton BtnObserver;
    public UIButton BtnInteractAction;
    public UIGrid GridFunctionUp;
    public UIGrid GridFunctionLeft;
    public GameObject ObjStatusStart;
    public GameObject ObjStatusWait;
    public GameObject ObjSpeakList;
    public UISprite SprSpeakBar;
    public UISprite SprCanSpeakBar;
    public UILabel LabSpeakTime;
    public UILabel LabCanSpeakTime;
    /// <summary>
    /// Prefab loaded in OnLoad and cloned by EventGetItem for each identity entry under
    /// GridIdentites.
    /// </summary>
    private GameObject _prefabIdentity;
    /// <summary>
    /// Instantiated in OnLoad as a child of ObjStatusWait, so hiding the waiting panel also hides
    /// the talk list. TimeCountDown checks that it is active before refreshing its timers.
    /// </summary>
    private RoomTalkList _roomTalkList;
    /// <summary>
    /// Stays null until OpenInteractiveUI first creates it, so OnRelease and BtnSend_Click test it
    /// before use.
    /// </summary>
    private InteractActionUI _interactUI;
    /// <summary>
    /// Reused pool of identity rows, handed to Utilities.SetListData together with EventGetItem and
    /// EventSetData.
    /// </summary>
    private List<RoomCIdentityItem> _listIdentities = new List<RoomCIdentityItem>();
    public UILabel label_GameProcess;
    public UIButton button_Exit;
    public UIButton button_Burst;
    public UIButton button_ExitCop;

    public UIButton button_Speak;
    public UIButton button_CancelSpeak;
    public UIButton button_PlayerInteractive;
    public UIScrollView SvMicOrder;
    public UIGrid GdMicOrder;
    public UILabel LblPlayerName;

    // 游戏的状态
    public UILabel label_ActionTime;
    public UIButton button_ActionStatus;
    GameModule gameModule;
    VoiceModule voiceModule;
    PlayerModule playerModule;
    ChatModule chatModule;
    RoomModule roomModule;
    /// <summary>
    /// Row prefab for the mic-order grid, cloned by EventGetMicItem.
    /// </summary>
    GameObject objMicCell;

    // 身份按钮
    public UIToggle toggle_Identity;
    public UITexture texture_Identity;
    public UIButton button_OpenFunction;
    public GameObject FunctionGroup;
    public UILabel label_ActionName;
    public UILabel label_Day;


    // 聊天框
    public UIInput IpContent;
    public UIButton BtnSend;
    public UITextList ChatList;
    public UIButton button_HideChat;
    public GameObject ObjPendingChat;
    public UIButton button_Chat;
    public UIButton button_OpenChat;
    public UIGrid grid_Channel;
    public UIToggle TgDead;
    public UIToggle TgIdentity;
    public UIToggle TgRoomGame;
    public UIToggle TgObserver;
    /// <summary>
    /// Starts on RoomGame. Each incoming chat handler drops messages for any other channel, and
    /// BtnChannel_Click rebuilds the visible list when the channel changes.
    /// </summary>
    private EnumChatChannel currentChannel = EnumChatChannel.RoomGame;
    public GameObject Group_ChatContent;
    public UISlider slider_Chat;
    /// <summary>
    /// Transitions are 0→1 and 2→0 through ButtonHideChat_Click, 1→0 through ButtonOpenChat_Click,
    /// and 0↔2 through ButtonChat_Click. The unread marker can only show in state 1.
    /// </summary>
    private int currentHight = 0;     //0代表隐藏，1代表显示聊天信息，2代表显示频道

    /// <summary>
    /// Seconds left in the current phase. It is taken from parameter 0 of the schedule
    /// notifications and lowered by one on each gametimecount_onesecond tick, never below 0.
    /// </summary>
    int actionTime;
    private int gameSpeakingTime;
    /// <summary>
    /// 是否是玩家主动发起的加载
    /// </summary>
    bool isRelogin = false;
    private bool _speakCountDwon;
    /// <summary>
    /// Starts true and is reset to true at each day, night, sheriff and vote start. Only the
    /// actionui_closed notification can set it to false, and only then will BtnActionStatus_Click
    /// reopen the action panel.
    /// </summary>
    private bool isActionUIClosed = true;

    public override EnumUIType GetUIType()
    {
        return EnumUIType.theRoomUI;
    }

    /// <summary>
    /// Runs once when the screen is created. Modules are fetched first because the later setup
    /// calls and every handler use them.
    /// </summary>
    protected override void OnLoad()
    {
        UIManager.Instance.Set2Top(gameObject);
        //modules
        gameModule = ModuleManager.Instance.GetModule<GameModule>();
        voiceModule = ModuleManager.Instance.GetModule<VoiceModule>();
        playerModule = ModuleManager.Instance.GetModule<PlayerModule>();
        chatModule = ModuleManager.Instance.GetModule<ChatModule>();
        roomModule = RoomModule.Instance;
        // Both the module's chat cache and the visible list are emptied, so the screen opens with
        // no old lines.
        chatModule.Clear();
        ChatList.Clear();

        // Each subscription here has a matching RemoveNotification in OnRelease with the same
        // method group. Adding a notification means updating both places.
        Singleton<MessageController>.Instance.AddNotification("mic_order_load", responseMicOrder);
        Singleton<MessageController>.Instance.AddNotification("mic_begin_speak", responseMicSpeak);
        Singleton<MessageController>.Instance.AddNotification("campaignsheriff", responseCampaignSheriff);
        Singleton<MessageController>.Instance.AddNotification("wolfaction_update", responseWolfAction);
        Singleton<MessageController>.Instance.AddNotification("refresh_actionstatus", RefreshActionStatus);
        Singleton<MessageController>.Instance.AddNotification("refresh_copactionstatus", RefreshCopActionStatus);

        Singleton<MessageController>.Instance.AddNotification("begin_day", BeginDay);
        Singleton<MessageController>.Instance.AddNotification("begin_night", BeginNight);
        Singleton<MessageController>.Instance.AddNotification("begin_cop", BeginCop);
        Singleton<MessageController>.Instance.AddNotification("begin_vote", BeginVote);

        Singleton<MessageController>.Instance.AddNotification("gametimecount_onesecond", TimeCountDown);
        Singleton<MessageController>.Instance.AddNotification("ShowIdentityCard", ShowIdentityCard);
        Singleton<MessageController>.Instance.AddNotification("PlayerStatusChange", PlayerStatusChange);
        Singleton<MessageController>.Instance.AddNotification("identity_update", IdentityUpdate);
        Singleton<MessageController>.Instance.AddNotification("actionui_closed", ActionUIClosed);
        Singleton<MessageController>.Instance.AddNotification("chat_game_wolf", responseWolfChat);
        Singleton<MessageController>.Instance.AddNotification("chat_game_dead", responseDeadChat);
        Singleton<MessageController>.Instance.AddNotification("chat_game_room", responseRoomChat);
        Singleton<MessageController>.Instance.AddNotification("chat_game_observer", responseObserverChat);
        Singleton<MessageController>.Instance.AddNotification("player_self_dead", responseSelfDead);

        Singleton<MessageController>.Instance.AddNotification("room_data_refresh", RefreshRoomData);
        Singleton<MessageController>.Instance.AddNotification("room_talk_list", RefreshRoomTalkList);

        Singleton<MessageController>.Instance.AddNotification("game_begin", GameBegin);
        Singleton<MessageController>.Instance.AddNotification("game_over", GameOver);
        Singleton<MessageController>.Instance.AddNotification("room_speaking_time", RefreshSpeakTime);
        Singleton<MessageController>.Instance.AddNotification("PlayTargetScreenEffect", PlayTargetScreenEffect);
        // The four channel toggles pass their EnumChatChannel as the extra argument, and
        // BtnChannel_Click reads it back as param1.
        UIExtraManager.SetButtonEventHandler(button_Exit.gameObject, EnumButtonEvent.OnClick, BtnAction_Exit);
        UIExtraManager.SetButtonEventHandler(button_ExitCop.gameObject, EnumButtonEvent.OnClick, BtnAction_Sign);
        UIExtraManager.SetButtonEventHandler(button_Burst.gameObject, EnumButtonEvent.OnClick, BtnAction_Burst);
        UIExtraManager.SetButtonEventHandler(button_Speak.gameObject, EnumButtonEvent.OnClick, BtnSpeak_Click);
        UIExtraManager.SetButtonEventHandler(button_CancelSpeak.gameObject, EnumButtonEvent.OnClick, BtnCancelSpeak_Click);
        UIExtraManager.SetButtonEventHandler(button_ActionStatus.gameObject, EnumButtonEvent.OnClick, BtnActionStatus_Click);
        UIExtraManager.SetButtonEventHandler(BtnSend.gameObject, EnumButtonEvent.OnClick, BtnSend_Click);
        UIExtraManager.SetButtonEventHandler(TgDead.gameObject, EnumButtonEvent.OnClick, BtnChannel_Click, EnumChatChannel.Dead);
        UIExtraManager.SetButtonEventHandler(TgIdentity.gameObject, EnumButtonEvent.OnClick, BtnChannel_Click, EnumChatChannel.Identity);
        UIExtraManager.SetButtonEventHandler(TgRoomGame.gameObject, EnumButtonEvent.OnClick, BtnChannel_Click, EnumChatChannel.RoomGame);
        UIExtraManager.SetButtonEventHandler(TgObserver.gameObject, EnumButtonEvent.OnClick, BtnChannel_Click, EnumChatChannel.Observer);
        UIExtraManager.SetButtonEventHandler(BtnReady.gameObject, EnumButtonEvent.OnClick, BtnReady_Click);
        UIExtraManager.SetButtonEventHandler(BtnCancelReady.gameObject, EnumButtonEvent.OnClick, BtnCancelReady_Click);
        UIExtraManager.SetButtonEventHandler(BtnInviteFirend.gameObject, EnumButtonEvent.OnClick, BtnInviteFirend_Click);
        UIExtraManager.SetButtonEventHandler(BtnSetting.gameObject, EnumButtonEvent.OnClick, BtnSetting_Click);
        UIExtraManager.SetButtonEventHandler(button_HideChat.gameObject, EnumButtonEvent.OnClick, ButtonHideChat_Click);
        UIExtraManager.SetButtonEventHandler(button_OpenChat.gameObject, EnumButtonEvent.OnClick, ButtonOpenChat_Click);
        UIExtraManager.SetButtonEventHandler(button_Chat.gameObject, EnumButtonEvent.OnClick, ButtonChat_Click);
        UIExtraManager.SetButtonEventHandler(button_PlayerInteractive.gameObject, EnumButtonEvent.OnClick, ButtonPlayerInteractive_Click);
        UIExtraManager.SetButtonEventHandler(BtnObserver.gameObject, EnumButtonEvent.OnClick, ButtonObserver_Click);
        UIExtraManager.SetButtonEventHandler(BtnDetail.gameObject, EnumButtonEvent.OnClick, BtnDetail_Click);
        UIExtraManager.SetButtonEventHandler(toggle_Identity.gameObject, EnumButtonEvent.OnClick, ButtonIdentity_Click);
        UIExtraManager.SetButtonEventHandler(BtnInteractAction.gameObject, EnumButtonEvent.OnClick, BtnInteractAction_Click);

        // Prefabs are loaded before any grid is filled, because the item factories clone these
        // references.
        objMicCell = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/speakOrder_cellItem") as GameObject;
        _prefabIdentity = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/RoomListSmallItem") as GameObject;
        _roomTalkList = NGUITools.AddChild(ObjStatusWait, ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/RoomTalkList") as GameObject).GetComponent<RoomTalkList>();
        // The identity card stays hidden until ShowIdentityCard, a relogin with room rights, or
        // ShowOpenFunctionButton reveals it.
        NGUITools.SetActive(toggle_Identity.gameObject, false);
        // None hides the whole speak list. An empty string always hides the unread chat marker.
        RefreshSpeakStatus(EnumSpeakStatus.None);
        RefreshChatPending(string.Empty);
        base.OnLoad();
    }
    /// <summary>
    /// 移除事件
    /// </summary>
    protected override void OnRelease()
    {
        // Unsubscribes every notification added in OnLoad so that handlers stop running on this
        // released screen.
        Singleton<MessageController>.Instance.RemoveNotification("mic_order_load", responseMicOrder);
        Singleton<MessageController>.Instance.RemoveNotification("mic_begin_speak", responseMicSpeak);
        Singleton<MessageController>.Instance.RemoveNotification("campaignsheriff", responseCampaignSheriff);
        Singleton<MessageController>.Instance.RemoveNotification("wolfaction_update", responseWolfAction);
        Singleton<MessageController>.Instance.RemoveNotification("refresh_actionstatus", RefreshActionStatus);
        Singleton<MessageController>.Instance.RemoveNotification("refresh_copactionstatus", RefreshCopActionStatus);
        Singleton<MessageController>.Instance.RemoveNotification("begin_day", BeginDay);
        Singleton<MessageController>.Instance.RemoveNotification("begin_night", BeginNight);
        Singleton<MessageController>.Instance.RemoveNotification("begin_cop", BeginCop);
        Singleton<MessageController>.Instance.RemoveNotification("begin_vote", BeginVote);

        Singleton<MessageController>.Instance.RemoveNotification("gametimecount_onesecond", TimeCountDown);
        Singleton<MessageController>.Instance.RemoveNotification("ShowIdentityCard", ShowIdentityCard);
        Singleton<MessageController>.Instance.RemoveNotification("PlayerStatusChange", PlayerStatusChange);
        Singleton<MessageController>.Instance.RemoveNotification("identity_update", IdentityUpdate);
        Singleton<MessageController>.Instance.RemoveNotification("actionui_closed", ActionUIClosed);
        Singleton<MessageController>.Instance.RemoveNotification("chat_game_wolf", responseWolfChat);
        Singleton<MessageController>.Instance.RemoveNotification("chat_game_dead", responseDeadChat);
        Singleton<MessageController>.Instance.RemoveNotification("player_self_dead", responseSelfDead);
        Singleton<MessageController>.Instance.RemoveNotification("chat_game_room", responseRoomChat);
        Singleton<MessageController>.Instance.RemoveNotification("chat_game_observer", responseObserverChat);

        Singleton<MessageController>.Instance.RemoveNotification("room_data_refresh", RefreshRoomData);
        Singleton<MessageController>.Instance.RemoveNotification("room_talk_list", RefreshRoomTalkList);

        Singleton<MessageController>.Instance.RemoveNotification("game_begin", GameBegin);
        Singleton<MessageController>.Instance.RemoveNotification("game_over", GameOver);
        Singleton<MessageController>.Instance.RemoveNotification("room_speaking_time", RefreshSpeakTime);
        Singleton<MessageController>.Instance.RemoveNotification("PlayTargetScreenEffect", PlayTargetScreenEffect);
        // Cancels any pending Invoke, such as the 2-second identity card flip-back or the
        // 0.2-second open-chat button reveal, so none fire after release.
        CancelInvoke();
        if (_interactUI != null)
        {
            _interactUI.Release();
        }
        // Chat is cleared again here so the next room starts empty.
        chatModule.Clear();
        ChatList.Clear();
        base.OnRelease();
    }

    /// <summary>
    /// 设置界面的参数
    /// </summary>
    /// <param name="uiParams"></param>
    protected override void SetUI(params object[] uiParams)
    {
        // Shows the local player's name, then reads the optional launch parameter.
        LblPlayerName.text = playerModule.Role.Name;
        IdentityUpdate(null);
        // Only the first parameter is read, and it must be a boxed bool. Any other type throws
        // InvalidCastException on the cast.
        if (uiParams != null && uiParams.Length > 0)
        {
            isRelogin = (bool)uiParams[0];
        }
        base.SetUI(uiParams);
    }

    /// <summary>
    /// 界面每一帧更新，判断用户现在是否说话并修改进度条
    /// </summary>
    protected override void OnUpdate(float deltaTime)
    {
        // The bars animate only while the local player holds the mic. Other statuses leave both
        // bars where responseMicSpeak last set them.
        if (voiceModule.IsMineSpeak() == true)
        {
            // The target fill is the remaining time minus one, divided by the phase length. Lerp
            // with Time.deltaTime eases toward it. Example: fill 1.0, LeftTime 6, MaxTime 10 gives
            // target 0.5, and one frame at 0.02 s gives 1.0 + (0.5 − 1.0) × 0.02 = 0.99.
            int t = voiceModule.LeftTime - 1;
            switch (voiceModule.SpeakStatus)
            {
                case EnumSpeakStatus.ReadySpeak:
                    {
                        // The ready-to-speak bar is scaled by MinTime.
                        SprCanSpeakBar.fillAmount = Mathf.Lerp(SprCanSpeakBar.fillAmount, t * 1.0f / voiceModule.MinTime, Time.deltaTime);
                    }
                    break;
                case EnumSpeakStatus.Speaking:
                    {
                        // The speaking bar is scaled by MaxTime.
                        SprSpeakBar.fillAmount = Mathf.Lerp(SprSpeakBar.fillAmount, t * 1.0f / voiceModule.MaxTime, Time.deltaTime);
                    }
                    break;
            }
        }
        base.OnUpdate(deltaTime);
    }

    /// <summary>
    /// 加载数据
    /// </summary>
    protected override void OnLoadData()
    {
        // Room name, counts, identity list and room status are drawn first, and the relogin branch
        // then overrides parts of them.
        RefreshRoomBaseInfo();  // 刷新基础信息
        // On relogin the game is already running, so notifications that were missed are replayed
        // locally.
        if (isRelogin)
        {
            // 重新登录的进行特殊处理
            if (!gameModule.IsNight)
            {
                // In daytime, a synthetic notification with content true goes through
                // responseWolfAction. The burst button then reappears if the local player is a
                // living werewolf.
                responseWolfAction(new Notification(string.Empty, this, true));
            }
            // Called with null because GameBegin ignores its argument. It restores the identity
            // texture, the wolf channel toggle and the action status button.
            GameBegin(null);       // 刷新角色状态。
            // Matchmade games have no room data, so Night is used, which RefreshRoomStatus treats
            // as in game.
            RefreshRoomStatus(roomModule.GetCurrentRoomData != null ? roomModule.GetCurrentRoomData.Status : EnumRoomStatus.Night);
            if (RoomModule.Instance.CanUseRoom())
            {
                toggle_Identity.gameObject.SetActive(true);
            }
            // Replaces the per-type list set by RefreshRoomBaseInfo with the game module's
            // identity list.
            Utilities.SetListData(_listIdentities, gameModule.IdentityList, EventGetItem, EventSetData);
            GridIdentites.Reposition();
        }
        // 显示身份卡，
        else if (roomModule.GetCurrentRoomData == null)
        {
            ShowIdentityCard(null);
        }
        // Matchmade games have no invite or observer buttons.
        if (roomModule.GetCurrentRoomData == null)
        {
            BtnInviteFirend.gameObject.SetActive(false);
            BtnObserver.gameObject.SetActive(false);
        }
        GameIconNameTools.SetPlayerIcon(TexIcon, playerModule.Role);
        base.OnLoadData();
    }

    /// <summary>
    /// 发送开始发言请求
    /// </summary>
    private void BtnSpeak_Click(ButtonScript obj, System.Object args, System.Object param1, System.Object param2)
    {
        // Only the request is sent. The local buttons change later, when a mic_begin_speak
        // notification reaches RefreshSpeakStatus.
        GameDebug.Log("发送开始讲话");
        gameModule.SendDayTimeAction(DayTimeAction.DAYTIME_TYPE_10);
    }

    /// <summary>
    /// 结束发言，弹出确认框
    /// </summary>
    private void BtnCancelSpeak_Click(ButtonScript obj, System.Object args, System.Object param1, System.Object param2)
    {
        // Nothing is sent here. Ending the turn is left to the two-button message box opened as a
        // mutex UI.
        GameDebug.Log("发送结束讲话");
        UIManager.Instance.OpenMutexUI(false, true, EnumUIType.theMessageBoxTwo);
    }

    /// <summary>
    /// Fires once per game second.
    /// </summary>
    private void TimeCountDown(Notification notify)
    {
        // The count is clamped at 0, and 0 shows "--". Example: 1 becomes 0 and shows "--", and a
        // further tick gives −1, which is clamped back to 0.
        actionTime--;
        if (actionTime < 0)
        {
            actionTime = 0;
        }
        if (actionTime == 0)
        {
            label_ActionTime.text = "--";
        }
        else
        {
            label_ActionTime.text = actionTime.ToString() + "秒";
        }
        // The lobby talk list refreshes its own timers only while it is visible.
        if (NGUITools.GetActive(_roomTalkList))
        {
            _roomTalkList.RefreshTime();
        }
    }

    /// <summary>
    /// The notification content is the remaining seconds, and "s" is appended to it.
    /// </summary>
    private void RefreshSpeakTime(Notification notify)
    {
        if (voiceModule.SpeakStatus == EnumSpeakStatus.Waiting)
        {
            labelSayTime.text = "等待发言";
        }
        else if (voiceModule.SpeakStatus == EnumSpeakStatus.ReadySpeak)
        {
            // Example: content 15 gives "15s" on the header label and "15s)" on the ready label,
            // whose text closes with a parenthesis. The None status changes no label.
            string timecount = notify.Content + "s";
            LabCanSpeakTime.text = timecount + ")";
            labelSayTime.text = timecount;
        }
        else if (voiceModule.SpeakStatus == EnumSpeakStatus.Speaking)
        {
            string timecount = notify.Content + "s";
            LabSpeakTime.text = timecount;
            labelSayTime.text = timecount;
        }
    }

    /// <summary>
    /// Reopens the action panel only if the current phase has not closed it.
    /// </summary>
    private void BtnActionStatus_Click(ButtonScript obj, System.Object args, System.Object param1, System.Object param2)
    {
        if (!isActionUIClosed)
        {
            // Searches from the NGUI root and includes inactive children, because the action panel
            // is hidden rather than destroyed.
            GameObject root = NGUITools.GetRoot(this.gameObject);
            ActionUI actionUI = root.GetComponentInChildren<ActionUI>(true);
            if (actionUI != null)
            {
                actionUI.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 按下离开按钮时离开游戏
    /// </summary>
    private void BtnAction_Exit(ButtonScript obj, System.Object args, System.Object param1, System.Object param2)
    {
        // With no room data (a matchmade game) or a room still in Ready, a plain prompt is shown.
        // Any other room status warns that leaving also leaves the game. Every prompt confirms
        // into BtnConfire_MsgOK.
        if (roomModule.GetCurrentRoomData == null)
        {
            UIPanelManager.Instance.OpenDoubleMessageBox("是否要退出房间", BtnConfire_MsgOK);
        }
        else if (roomModule.GetCurrentRoomData.Status == EnumRoomStatus.Ready)
        {
            UIPanelManager.Instance.OpenDoubleMessageBox("是否要退出房间", BtnConfire_MsgOK);
        }
        else
        {
            UIPanelManager.Instance.OpenDoubleMessageBox("退出房间后将离开游戏，是否要退出房间", BtnConfire_MsgOK);
        }
    }

    private void BtnConfire_MsgOK(ButtonScript obj, System.Object args, System.Object param1, System.Object param2)
    {
        // The leave request goes out first, then the local chat cache is emptied.
        if (gameModule != null)
        {
            gameModule.LeaveRoom();
            chatModule.Clear();
        }
    }
    /// <summary>
    /// //菜单按钮
    /// </summary>
    private void BtnAction_Menu(ButtonScript obj, System.Object args, System.Object param1, System.Object param2)
    {

    }

    /// <summary>
    /// 退出警长竞选按钮
    /// </summary>
    private void BtnAction_Sign(ButtonScript obj, System.Object args, System.Object param1, System.Object param2)
    {
        // Withdraws from the sheriff campaign only while the local player exists and is not Dead.
        if (gameModule != null)
        {
            BattlePlayerData selfData = gameModule.GetSelfData();
            if (selfData != null && selfData.Status != EnumPlayerStatus.Dead)
            {
                gameModule.SendDayTimeAction(DayTimeAction.DAYTIME_TYPE_2);
            }
        }
    }

    private void BtnAction_Surrender(ButtonScript obj, System.Object args, System.Object param1, System.Object param2)
    {

    }

    /// <summary>
    /// 发起自爆按钮
    /// </summary>
    private void BtnAction_Burst(ButtonScript obj, System.Object args, System.Object param1, System.Object param2)
    {
        // Asks first. The checks run when the player confirms, so they use the state at that
        // moment.
        UIPanelManager.Instance.OpenDoubleMessageBox("是否要自爆？", BtnAction_Burst_MsgOK);
    }

    private void BtnAction_Burst_MsgOK(ButtonScript obj, System.Object args, System.Object param1, System.Object param2)
    {
        if (gameModule != null)
        {
            BattlePlayerData selfData = gameModule.GetSelfData();
            // Self-destruct is sent only for a living werewolf. Anyone else confirms without
            // effect.
            if (selfData != null && selfData.Status != EnumPlayerStatus.Dead && selfData.Identity == EnumPlayerIdentity.Werewolf)
            {
                gameModule.SendDayTimeAction(DayTimeAction.DAYTIME_TYPE_20);
            }
        }
    }

    /// <summary>
    /// 放逐投票报告按钮
    /// </summary>
    private void BtnAction_VoteInfo(ButtonScript obj, System.Object args, System.Object param1, System.Object param2)
    {

    }
    /// <summary>
    /// 游戏频道切换
    /// </summary>
    private void BtnAction_GameChannel(ButtonScript obj, System.Object args, System.Object param1, System.Object param2)
    {
    }

    /// <summary>
    /// 身份频道切换
    /// </summary>
    private void BtnAction_IdentityChannel(ButtonScript obj, System.Object args, System.Object param1, System.Object param2)
    {

    }
    /// <summary>
    /// 死亡频道切换
    /// </summary>
    private void BtnAction_DieChannel(ButtonScript obj, System.Object args, System.Object param1, System.Object param2)
    {
    }

    /// <summary>
    /// 收到麦序序列通知
    /// </summary>
    private void responseMicOrder(Notification notify)
    {

    }

    private void responseMicStatus(Notification notify)
    {

    }
    /// <summary>
    /// //麦序加载刷新
    /// </summary>
    private void LoadMicOrderList()
    {
        ///给格子赋值
        Utilities.SetListData(_listSpeakList, gameModule.MicOrderList, EventGetMicItem, EventSetMicData);

        // Grid positions are recalculated after the rows change, and ResetPosition scrolls the
        // view back to its start.
        GdMicOrder.Reposition();
        SvMicOrder.ResetPosition();
    }
    /// <summary>
    /// Pool of mic rows. responseMicSpeak searches it by MicOrderItem.Index to hide or pulse the
    /// current speaker.
    /// </summary>
    private List<MicOrderItem> _listSpeakList = new List<MicOrderItem>();
    /// <summary>
    /// The int supplied by SetListData is used as the player index for GetPlayerDataByIndex.
    /// </summary>
    private void EventSetMicData(MicOrderItem arg1, int arg2)
    {
        arg1.InitData(gameModule.GetPlayerDataByIndex(arg2));
    }

    /// <summary>
    /// Each new row is a clone of objMicCell parented under GdMicOrder.
    /// </summary>
    private MicOrderItem EventGetMicItem()
    {
        GameObject go = NGUITools.AddChild(GdMicOrder.gameObject, objMicCell);
        return go.GetComponent<MicOrderItem>();
    }
    /// <summary>
    /// 收到麦状态变化通知
    /// </summary>
    private void responseMicSpeak(Notification notify)
    {
        // The content must be a boxed EnumSpeakStatus.
        EnumSpeakStatus status = (EnumSpeakStatus)notify.Content;
        bool isMineSpeak = voiceModule.IsMineSpeak();
        // Both bars refill at every status change, so the easing in OnUpdate starts from full.
        SprCanSpeakBar.fillAmount = 1.0f;
        SprSpeakBar.fillAmount = 1.0f;
        if (status != EnumSpeakStatus.None)
        {
            // Waiting hides only the finished speaker's row instead of rebuilding the list.
            if (status == EnumSpeakStatus.Waiting)
            {
                MicOrderItem tempitem = _listSpeakList.Find(it => it.Index == voiceModule.CurrentIndex);
                if (tempitem != null)
                {
                    Utilities.SetActive(tempitem.gameObject, false);
                }
                GdMicOrder.Reposition();
            }
            else
            {
                // Any other active status rebuilds the rows, then pulses the active row whose
                // Index equals the current speaker.
                LoadMicOrderList();
                BattlePlayerData selfData = gameModule.GetSelfData();
                MicOrderItem item = _listSpeakList.Find(it => it.Index == voiceModule.CurrentIndex && it.gameObject.activeSelf);
                if (item != null)
                {
                    item.PlayTween();
                }
            }
            // A viewer without room rights never gets the speak buttons, even if the voice module
            // reports that it is their turn.
            if (!RoomModule.Instance.CanUseRoom())
            {
                isMineSpeak = false;
            }
            RefreshSpeakStatus(status, isMineSpeak);
        }
        else
        {//None 状态要隐藏
            RefreshSpeakStatus(status);
        }
    }

    /// <summary>
    /// 刷新发言状态；
    /// </summary>
    /// <param name="status"></param>
    private void RefreshSpeakStatus(EnumSpeakStatus status, bool isMineSpeak = false)
    {
        // The grandparent of button_Speak is the whole button area. The parents of button_Speak
        // and button_CancelSpeak hold each button separately. Example: Speaking for the local
        // player shows the area, hides the speak holder and shows the cancel holder.
        switch (status)
        {
            case EnumSpeakStatus.None:
                {
                    ObjSpeakList.SetActive(false);
                }
                break;
            case EnumSpeakStatus.Waiting:
                {
                    ObjSpeakList.SetActive(true);
                    // 按钮区域隐藏
                    Utilities.SetActive(button_Speak.transform.parent.parent.gameObject, false);
                }
                break;
            default:
                {
                    ObjSpeakList.SetActive(true);
                    if (isMineSpeak)
                    {
                        // 按钮区域显示
                        Utilities.SetActive(button_Speak.transform.parent.parent.gameObject, true);
                        if (status == EnumSpeakStatus.ReadySpeak)
                        {
                            // 发言按钮显示，取消按钮隐藏
                            Utilities.SetActive(button_Speak.transform.parent.gameObject, true);
                            Utilities.SetActive(button_CancelSpeak.transform.parent.gameObject, false);
                            // Room dialogs such as create, invite, detail, observer and
                            // interaction close when the local turn to speak becomes available.
                            CloseOtherUI();
                        }
                        else if (status == EnumSpeakStatus.Speaking)
                        {
                            // 发言按钮隐藏，取消按钮显示
                            Utilities.SetActive(button_Speak.transform.parent.gameObject, false);
                            Utilities.SetActive(button_CancelSpeak.transform.parent.gameObject, true);
                        }
                    }
                    else
                    {
                        // 按钮区域隐藏
                        button_Speak.transform.parent.parent.gameObject.SetActive(false);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Sets the identity card face from the local identity, then updates the channels and shows the
    /// action status button.
    /// </summary>
    private void GameBegin(Notification notify)
    {
        texture_Identity.mainTexture = Utilities.GetIdentityCardTexture(gameModule.SelfIdentity);
        RefreshRoleIdentity();
        button_ActionStatus.gameObject.SetActive(true);
    }

    private void RefreshRoleIdentity()
    {
        // Only werewolves get the wolf channel toggle. The grid is repositioned so the hidden
        // toggle leaves no gap.
        if (gameModule.SelfIdentity == EnumPlayerIdentity.Werewolf)
        {
            NGUITools.SetActive(TgIdentity.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(TgIdentity.gameObject, false);
        }
        grid_Channel.Reposition();
    }

    /// <summary>
    /// Hides the in-game controls and empties the visible chat.
    /// </summary>
    private void GameOver(Notification notify)
    {
        toggle_Identity.gameObject.SetActive(false);
        button_ActionStatus.gameObject.SetActive(false);
        ChatList.Clear();
    }

    /// <summary>
    /// 竞选警长通知
    /// </summary>
    private void responseCampaignSheriff(Notification notify)
    {
        // The button stays hidden unless the player has not withdrawn, is on the current candidate
        // list by RoleID, and that candidate is not Dead. Only then is the bool content used.
        bool isShow = false;
        if (!gameModule.isExitCampaignSheriff)
        {
            BattlePlayerData playerData = gameModule.GetSelfData();
            if (playerData != null)
            {
                BattlePlayerData result = gameModule.CurCampaignSheriffList.Find(p => p.RoleID == playerData.RoleID);
                if (result != null && result.Status != EnumPlayerStatus.Dead)
                {
                    isShow = (bool)notify.Content;
                }
            }
        }
        Utilities.SetActive(button_ExitCop.gameObject, isShow);
    }

    /// <summary>
    /// 狼人行动按钮
    /// </summary>
    private void responseWolfAction(Notification notify)
    {
        // The burst button follows the bool content only for a living werewolf. Every other player
        // keeps it hidden.
        bool isShow = false;
        BattlePlayerData selfData = gameModule.GetSelfData();
        if (selfData != null && selfData.Status != EnumPlayerStatus.Dead && selfData.Identity == EnumPlayerIdentity.Werewolf)
        {
            isShow = (bool)notify.Content;
        }
        Utilities.SetActive(button_Burst.gameObject, isShow);
    }

    /// <summary>
    /// 早上开始
    /// </summary>
    /// <param name="notify"></param>
    private void BeginDay(Notification notify)
    {
        // Example: Day 3 with IsNight false gives "第3天  白天".
        label_Day.text = "第" + gameModule.Day + "天  " + (gameModule.IsNight ? "黑夜" : "白天");

        // A new phase closes any earlier action panel state.
        this.isActionUIClosed = true;
        AudioManager.Instance.PlayGameAudio(34002, false);
        AudioManager.Instance.SetBackgroundAudioVolume(0.1f, 0.1f);
    }
    /// <summary>
    /// 晚上开始
    /// </summary>
    /// <param name="notify"></param>
    private void BeginNight(Notification notify)
    {
        label_Day.text = "第" + gameModule.Day + "天  " + (gameModule.IsNight ? "黑夜" : "白天");

        this.isActionUIClosed = true;
        AudioManager.Instance.PlayGameAudio(32006, false);
        AudioManager.Instance.PlayGameAudio(34003, false);
        AudioManager.Instance.SetBackgroundAudioVolume(0.3f, 0.1f);
    }
    private void BeginCop(Notification notify)
    {
        this.isActionUIClosed = true;
    }
    private void BeginVote(Notification notify)
    {
        this.isActionUIClosed = true;
    }
    private void RefreshActionStatus(Notification notify)
    {
        // The header is redrawn from the module on every night schedule step.
        label_Day.text = "第" + gameModule.Day + "天  " + (gameModule.IsNight ? "黑夜" : "白天");

        // The content must be a boxed Night_Schedule, and the remaining seconds come in parameter
        // 0.
        Night_Schedule actionSchedule = (Night_Schedule)notify.Content;
        switch (actionSchedule)
        {
            case Night_Schedule.NIGHT_SCHEDULE_WAIT:
                label_ActionName.text = "游戏马上开始";
                break;
            case Night_Schedule.NIGHT_SCHEDULE_0:
                {
                    // Games of up to 9 players use the shorter announcement and clip list. Larger
                    // games add one clip and name the extra role. Example: 12 players get the
                    // five-clip list.
                    if (gameModule.BattlePlayers.Count <= 9)
                    {
                        label_ActionName.text = "预言家,狼人开始行动";
                        AudioManager.Instance.PlaySystemAudios(new int[] { 30028, 30031, 30024, 30034 });
                    }
                    else
                    {
                        label_ActionName.text = "预言家,狼人,守卫开始行动";
                        AudioManager.Instance.PlaySystemAudios(new int[] { 30028, 30031, 30024, 30027, 30034 });
                    }
                    BattlePlayerData selfData = gameModule.GetSelfData();
                    // A werewolf sees an effect spawned at each partner's scene sprite. Partners
                    // with no sprite in the current scene are skipped.
                    if (selfData != null && selfData.Identity == EnumPlayerIdentity.Werewolf)
                    {
                        for (int idx = 0; idx < selfData.PartnerList.Count; idx++)
                        {
                            BaseSprite partnerSprite = SceneLogicManager.Instance.CurrentScene.GetSpriteByIndex(selfData.PartnerList[idx]);
                            if (partnerSprite != null)
                            {
                                GameObject prefabGO = ResourcesManager.Instance.ResourcesLoadInstance("Prefabs/Effect/Scene/E_juguangdeng"); //狼效
                                prefabGO.transform.position = partnerSprite.transform.position;
                                // Effects are kept so that NIGHT_SCHEDULE_5 can destroy them.
                                wolfEffectList.Add(prefabGO);
                            }
                        }
                    }
                }
                break;
            case Night_Schedule.NIGHT_SCHEDULE_3:
                label_ActionName.text = "守卫行动结束,预言家,狼人继续行动";
                break;

            case Night_Schedule.NIGHT_SCHEDULE_4:
                {
                    label_ActionName.text = "预言家行动结束,狼人继续行动";
                }
                break;

            case Night_Schedule.NIGHT_SCHEDULE_5:
                {
                    label_ActionName.text = "狼人行动结束,女巫开始行动";
                    AudioManager.Instance.PlayGameAudio(30026, false);
                    // Destroys every partner effect and empties the list so the next night starts
                    // clean.
                    for (int idx = 0; idx < wolfEffectList.Count; idx++)
                    {
                        Destroy(wolfEffectList[idx]);
                    }
                    wolfEffectList.Clear();
                }
                break;
            case Night_Schedule.NIGHT_SCHEDULE_6:
                {
                    label_ActionName.text = "女巫行动结束,等待天亮";
                }
                break;
            default:
                break;
        }
        // Updated after the switch, so unknown schedule steps still reset the countdown.
        actionTime = notify.GetParam<int>(0);
        if (actionTime == 0)
        {
            label_ActionTime.text = "--";
        }
        else
        {
            label_ActionTime.text = actionTime.ToString() + "秒";
        }
    }
    /// <summary>
    /// Effects spawned in NIGHT_SCHEDULE_0 that are still alive.
    /// </summary>
    private List<GameObject> wolfEffectList = new List<GameObject>();
    private void RefreshCopActionStatus(Notification notify)
    {
        label_Day.text = "第" + gameModule.Day + "天  " + (gameModule.IsNight ? "黑夜" : "白天");

        // The content must be a boxed DayTime_Schedule. Some steps also post their label to the
        // System chat channel.
        DayTime_Schedule actionSchedule = (DayTime_Schedule)notify.Content;
        switch (actionSchedule)
        {
            case DayTime_Schedule.DAYTIME_COP_0:
                label_ActionName.text = "天亮了";
                ChatModule.SendMessageToRoom((int)EnumChatChannel.System, label_ActionName.text);
                break;
            case DayTime_Schedule.DAYTIME_COP_1:
                label_ActionName.text = "警长竞选开始";
                ChatModule.SendMessageToRoom((int)EnumChatChannel.System, label_ActionName.text);
                AudioManager.Instance.PlaySystemAudios(new int[] { 30029, 30022 });
                break;
            case DayTime_Schedule.DAYTIME_COP_2:
                label_ActionName.text = "竞选发言";
                break;

            case DayTime_Schedule.DAYTIME_COP_3:
                label_ActionName.text = "竞选发言";
                break;

            case DayTime_Schedule.DAYTIME_COP_4:
                // Uses CampaignSheriffList, not CurCampaignSheriffList, matched on the local
                // RoleID. Candidates are told they cannot vote.
                BattlePlayerData result = gameModule.CampaignSheriffList.Find(p => p.RoleID == playerModule.Role.RoleID);
                if (result != null)
                {
                    label_ActionName.text = "参与竞选玩家不能投票";
                }
                else
                {
                    label_ActionName.text = "竞选投票";
                }
                ChatModule.SendMessageToRoom((int)EnumChatChannel.System, label_ActionName.text);
                AudioManager.Instance.PlayGameAudio(30023, false);
                break;

            case DayTime_Schedule.DAYTIME_COP_5:
                label_ActionName.text = "竞选投票结果";
                break;

            case DayTime_Schedule.DAYTIME_DIE_1:
                label_ActionName.text = "死亡列表";
                break;

            case DayTime_Schedule.DAYTIME_DIE_2:
                label_ActionName.text = "死亡技能";
                break;
            case DayTime_Schedule.DAYTIME_DIE_3:
                label_ActionName.text = "死亡遗言";
                break;
            case DayTime_Schedule.DAYTIME_DIE_4:
                label_ActionName.text = "警徽移交";
                AudioManager.Instance.PlayGameAudio(30004, false);
                break;
            case DayTime_Schedule.DAYTIME_VOTE_1:
                label_ActionName.text = "轮流发言";
                break;
            case DayTime_Schedule.DAYTIME_VOTE_2:
                label_ActionName.text = "轮流发言";
                break;
            case DayTime_Schedule.DAYTIME_VOTE_3:
                label_ActionName.text = "放逐投票";
                ChatModule.SendMessageToRoom((int)EnumChatChannel.System, label_ActionName.text);
                AudioManager.Instance.PlayGameAudio(30021, false);
                break;
            case DayTime_Schedule.DAYTIME_VOTE_4:
                label_ActionName.text = "放逐投票结果";
                break;
            case DayTime_Schedule.DAYTIME_VOTE_5:
                label_ActionName.text = "放逐死亡遗言";
                break;
            case DayTime_Schedule.DAYTIME_VOTE_6:
                label_ActionName.text = "放逐死亡技能";
                break;
            case DayTime_Schedule.DAYTIME_VOTE_7:
                label_ActionName.text = "放逐死亡移交警徽";
                break;
            default:
                break;
        }
        // Works as in RefreshActionStatus: 0 shows "--", and any other value shows seconds.
        actionTime = notify.GetParam<int>(0);
        if (actionTime == 0)
        {
            label_ActionTime.text = "--";
        }
        else
        {
            label_ActionTime.text = actionTime.ToString() + "秒";
        }
    }
    /// <summary>
    /// 身份卡状态刷新
    /// </summary>
    private void IdentityUpdate(Notification notify)
    {

    }

    private void ShowIdentityCard(Notification notify)
    {
        // Dealt only to players with room rights. The card is flipped open now, and the Invoke two
        // seconds later toggles the same tweens back, closing it again.
        if (RoomModule.Instance.CanUseRoom())
        {
            toggle_Identity.Set(true);
            toggle_Identity.gameObject.SetActive(true);
            ClickButtonIdentity();
            Invoke("ClickButtonIdentity", 2.0f);

            // 背景声音
            AudioManager.Instance.PlayGameAudio(30030, false);
        }
    }

    private void PlayerStatusChange(Notification notify)
    {
        // Only a change to the local player, matched by Index, refreshes the dead channel.
        BattlePlayerData data = notify.Sender as BattlePlayerData;
        BattlePlayerData selfData = gameModule.GetSelfData();
        if (selfData != null && selfData.Index == data.Index)
        {
            RefreshRoleStatus();
        }
    }

    private void RefreshRoleStatus()
    {
        BattlePlayerData selfData = gameModule.GetSelfData();
        if (selfData != null)
        {
            // Any of the three dead statuses unlocks the dead chat channel.
            switch (selfData.Status)
            {
                case EnumPlayerStatus.Dead:
                case EnumPlayerStatus.DeadLeave:
                case EnumPlayerStatus.DeadOffLine:
                    NGUITools.SetActive(TgDead.gameObject, true);
                    break;
                default:
                    NGUITools.SetActive(TgDead.gameObject, false);
                    break;
            }
        }
        grid_Channel.Reposition();
    }

    private void ActionUIClosed(Notification notify)
    {
        // The content must be a boxed bool.
        this.isActionUIClosed = (bool)notify.Content;
    }

    /// <summary>
    /// 修改语音按钮的可见性
    /// </summary>
    /// <param name="isShowVoiceButton"></param>
    private void displayVoiceButton(bool isShowVoiceButton)
    {
        // True hides the text input, and false shows it. responseSelfDead passes false.
        if (isShowVoiceButton == true)
        {
            IpContent.gameObject.SetActive(false);
        }
        else
        {
            IpContent.gameObject.SetActive(true);
        }
    }

    private void BtnSend_Click(ButtonScript obj, System.Object args, System.Object param1, System.Object param2)
    {
        // Input is trimmed first, so whitespace-only text counts as empty.
        string str = IpContent.value.Trim();
        if (string.IsNullOrEmpty(str))
        {
            UIPanelManager.Instance.OpenMessageTips("发送的内容不能为空");
            return;
        }
        // Deselecting the input takes focus off the text field.
        IpContent.isSelected = false;
        // Rejects text that Utilities.CalclateTextSize judges too long for the login's
        // messageLength.
        if (!Utilities.CalclateTextSize(str, playerModule.loginInfo.messageLength))
        {
            UIPanelManager.Instance.OpenMessageTips("您发的消息过长");
            return;
        }
        // In a Ready room only the room and observer channels send. Other channels send nothing,
        // but the rest of the method still runs.
        if (roomModule.GetCurrentRoomData != null && roomModule.GetCurrentRoomData.Status == EnumRoomStatus.Ready)
        {
            if (currentChannel == EnumChatChannel.RoomGame)
            {
                chatModule.SendRoomChatMessage(EnumChatSendType.RoomGame, str);
            }
            else if (currentChannel == EnumChatChannel.Observer)
            {
                chatModule.SendRoomChatMessage(EnumChatSendType.Observers, str);
            }
        }
        // In a matchmade game or a started room each channel has its own gate. A failed gate shows
        // a tip and returns before the chat is scrolled.
        if (roomModule.GetCurrentRoomData == null || roomModule.GetCurrentRoomData.Status != EnumRoomStatus.Ready)
        {
            if (currentChannel == EnumChatChannel.Identity)
            {
                if (gameModule.GetSelfData().Identity != EnumPlayerIdentity.Werewolf)
                {
                    UIPanelManager.Instance.OpenMessageTips("您不是狼人,不能在该频道发言");
                    return;
                }
                chatModule.SendNightChatMessage(str);
            }
            else if (currentChannel == EnumChatChannel.Dead)
            {
                // Requires exactly Dead. DeadLeave and DeadOffLine do not pass this check.
                if (gameModule.GetSelfData().Status != EnumPlayerStatus.Dead)
                {
                    UIPanelManager.Instance.OpenMessageTips("您没有死亡,不能在该频道发言");
                    return;
                }
                chatModule.SendRoomChatMessage(EnumChatSendType.DeadMessage, str);
            }
            else if (currentChannel == EnumChatChannel.RoomGame)
            {
                // In game, public text goes out only while the local player holds the mic.
                if (voiceModule.IsMineSpeak())
                {
                    chatModule.SendGameChatMessage(str);
                }
                else
                {
                    UIPanelManager.Instance.OpenMessageTips("当前发言人不是您");
                }
            }
            else if (currentChannel == EnumChatChannel.Observer)
            {
                // The observer channel is for viewers without room rights.
                if (roomModule.CanUseRoom())
                {
                    UIPanelManager.Instance.OpenMessageTips("您不是旁观玩家,不能在该频道发言");
                    return;
                }
                chatModule.SendRoomChatMessage(EnumChatSendType.Observers, str);
            }
        }
        // Scrolls the chat to the newest line.
        slider_Chat.value = 1.0f;
        // Sending while the interaction panel is open slides the chat back in and switches the
        // panel's status.
        if (_interactUI != null && _interactUI.IsShow)
        {
            ButtonOpenChat_Click(null, null, null, null);
            _interactUI.SwitchStatus();
        }
    }


    private void responseWolfChat(Notification notify)
    {
        // Messages for other channels are not shown here. BtnChannel_Click redraws from chatModule
        // history on a later switch.
        if (currentChannel != EnumChatChannel.Identity)
        {
            return;
        }
        ChatData data = (ChatData)notify.Content;
        // NGUIText.tint is static, so it is reset to white before every add to keep the line from
        // inheriting another colour.
        NGUIText.tint = Color.white;
        ChatList.Add(data.ToString());
        RefreshChatPending(data.ToString());
    }

    private void responseDeadChat(Notification notify)
    {
        if (currentChannel != EnumChatChannel.Dead)
        {
            return;
        }
        ChatData data = (ChatData)notify.Content;
        string str = data.ToString();
        if (!string.IsNullOrEmpty(str))
        {
            NGUIText.tint = Color.white;
            ChatList.Add(str);
        }
        RefreshChatPending(str);
    }

    private void responseRoomChat(Notification notify)
    {
        if (currentChannel != EnumChatChannel.RoomGame)
        {
            return;
        }
        ChatData data = (ChatData)notify.Content;
        string str = data.ToString();
        if (!string.IsNullOrEmpty(str))
        {
            NGUIText.tint = Color.white;
            ChatList.Add(str);
        }
        RefreshChatPending(str);
    }


    private void responseObserverChat(Notification notify)
    {
        if (currentChannel != EnumChatChannel.Observer)
        {
            return;
        }
        ChatData data = (ChatData)notify.Content;
        string str = data.ToString();
        if (!string.IsNullOrEmpty(str))
        {
            NGUIText.tint = Color.white;
            ChatList.Add(str);
        }
        RefreshChatPending(str);
    }
    /// <summary>
    /// 是否显示未读聊天标志
    /// </summary>
    /// <param name="str"></param>
    private void RefreshChatPending(string str)
    {
        // The marker shows only while chat is slid away (state 1) and the new text is non-empty.
        // Example: state 1 and "A: hi" shows it, and any call with an empty string hides it.
        bool isStatus = false;
        if (currentHight == 1 && !string.IsNullOrEmpty(str))
        {
            isStatus = true;
        }
        ObjPendingChat.SetActive(isStatus);
    }

    /// <summary>
    /// 修改频道到指定模式。
    /// </summary>
    /// <param name="ch"></param>
    private void switchChannel(EnumChatChannel ch)
    {
        if (ch == EnumChatChannel.Identity)
        {
            TgIdentity.value = true;
        }
        else if (ch == EnumChatChannel.Dead)
        {
            TgDead.value = true;
        }
        else if (ch == EnumChatChannel.RoomGame)
        {
            TgRoomGame.value = true;
        }
        else if (ch == EnumChatChannel.Observer)
        {
            TgObserver.value = true;
        }
    }

    private void BtnChannel_Click(ButtonScript obj, System.Object args, System.Object param1, System.Object param2)
    {
        // param1 carries the channel bound in OnLoad. Choosing the current channel returns early
        // and keeps the list.
        EnumChatChannel ch = (EnumChatChannel)param1;
        if (ch == currentChannel)
        {
            return;
        }
        currentChannel = ch;
        ChatList.Clear();
        ChatData[] list = chatModule.GetDataList(ch);
        NGUIText.tint = Color.white;
        // Rebuilds the list from the module history and skips entries whose text is empty.
        for (int i = 0; i < list.Length; i++)
        {
            string str = list[i].ToString();
            if (!string.IsNullOrEmpty(str))
            {
                ChatList.Add(str);
            }
        }
    }
    /// <summary>
    /// 玩家死亡处理
    /// </summary>
    /// <param name="notify"></param>
    private void responseSelfDead(Notification notify)
    {
        displayVoiceButton(false);
    }

    /// <summary>
    /// 用户房间数据刷新操作：如现场观众数量，身份变化，状态变化
    /// </summary>
    /// <param name="notify"></param>
    private void RefreshRoomData(Notification notify)
    {
        // Every room data push redraws the full header and status.
        RefreshRoomBaseInfo();  // 刷新基础信息
    }

    /// <summary>
    /// 用户准备界面进行聊天框刷新
    /// </summary>
    /// <param name="notify"></param>
    private void RefreshRoomTalkList(Notification notify)
    {
        // The list is redrawn before its tween plays.
        RefreshTalkList();
        _roomTalkList.PlayTween();
    }

    /// <summary>
    /// 刷新房间基础状态数据
    /// </summary>
    private void RefreshRoomBaseInfo()
    {
        // Custom rooms take everything from RoomData. Matchmade games derive it from the player
        // count.
        RoomData roomData = roomModule.GetCurrentRoomData;
        if (roomData != null)
        {
            // Example: RoomID 1024 with name "Fun" gives "[1024] Fun".
            label_RoomName.text = "[" + roomData.RoomID + "] " + roomData.RoomName;
            label_RoleNumber.text = roomData.RoleNum + "/" + (int)roomData.RoomNum;
            NGUITools.SetActive(ObjRoomLock, roomData.HasPassword);
            // RoomNum is a MatchGameType whose numeric value also serves as the seat total on the
            // label.
            RefreshIdentities(roomData.RoomNum);
            RefreshRoomStatus(roomData.Status);
        }
        else
        {
            // The player count is cast to MatchGameType. Example: 12 players gives "12人匹配房",
            // "12/12", and the identity list for type 12.
            MatchGameType roomType = (MatchGameType)gameModule.BattlePlayers.Count;
            label_RoomName.text = gameModule.BattlePlayers.Count + "人匹配房";
            label_RoleNumber.text = gameModule.BattlePlayers.Count + "/" + gameModule.BattlePlayers.Count;
            NGUITools.SetActive(ObjRoomLock, false);
            // A matchmade game is always drawn as in game.
            RefreshRoomStatus(EnumRoomStatus.Night);
            RefreshIdentities(roomType);
        }
    }

    /// <summary>
    /// 房间状态刷新,准备状态按钮
    /// </summary>
    /// <param name="status"></param>
    private void RefreshRoomStatus(EnumRoomStatus status)
    {
        // Any status other than Ready or Waiting counts as in game: the setting button and waiting
        // panel are hidden, and the channels follow identity and life.
        if (status != EnumRoomStatus.Ready && status != EnumRoomStatus.Waiting)
        {
            NGUITools.SetActive(BtnSetting.gameObject, false);
            NGUITools.SetActive(ObjStatusWait, false);
            ObjStatusStart.gameObject.SetActive(true);
            RefreshRoleIdentity();
            RefreshRoleStatus();
            // Players get interaction and invite buttons. Viewers get the observer channel, and
            // the dead channel is hidden from them.
            if (RoomModule.Instance.CanUseRoom())
            {
                NGUITools.SetActive(button_PlayerInteractive.gameObject, true);
                NGUITools.SetActive(BtnInviteFirend.gameObject, true);
                NGUITools.SetActive(TgObserver.gameObject, false);
                grid_Channel.Reposition();
            }
            else
            {
                NGUITools.SetActive(button_PlayerInteractive.gameObject, false);
                NGUITools.SetActive(BtnInviteFirend.gameObject, false);
                NGUITools.SetActive(TgObserver.gameObject, true);
                NGUITools.SetActive(TgDead.gameObject, false);
                grid_Channel.Reposition();
            }
        }
        else
        {
            // In the lobby every in-game control is hidden and invites are allowed.
            Utilities.SetActive(button_ExitCop.gameObject, false);
            NGUITools.SetActive(TgDead.gameObject, false);
            NGUITools.SetActive(TgIdentity.gameObject, false);
            NGUITools.SetActive(button_Burst.gameObject, false);
            NGUITools.SetActive(toggle_Identity.gameObject, false);
            NGUITools.SetActive(button_PlayerInteractive.gameObject, false);
            NGUITools.SetActive(BtnInviteFirend.gameObject, true);
            RoomData roomData = roomModule.GetCurrentRoomData;
            // Without room data the method returns early, so the function grids below are not
            // repositioned.
            if (roomData == null)
            {
                grid_Channel.Reposition();
                return;
            }
            // Only the room owner can open room settings.
            NGUITools.SetActive(BtnSetting.gameObject, RoomModule.Instance.RoomIsMine());

            // The waiting panel and ready buttons appear only if the local player has a seat.
            // Ready and cancel-ready are exclusive, chosen by IsReady.
            BattlePlayerData selfData = roomData.GetPlayerForRoleId(PlayerModule.Instance.Role.RoleID);
            if (selfData != null)
            {
                NGUITools.SetActive(ObjStatusWait, true);
                NGUITools.SetActive(BtnCancelReady.gameObject, selfData.IsReady);
                NGUITools.SetActive(BtnReady.gameObject, !selfData.IsReady);
            }
            else
            {
                NGUITools.SetActive(ObjStatusWait, false);
            }
            NGUITools.SetActive(ObjStatusStart, false);
            RefreshTalkList();
            //被观战用户是没有语音功能的
            if (RoomModule.Instance.CanUseRoom())
            {
                // Players are forced onto the room channel. BtnChannel_Click keeps the list if
                // that channel is already current.
                TgRoomGame.Set(true);
                TgObserver.Set(false);
                BtnChannel_Click(null, null, EnumChatChannel.RoomGame, null);
                NGUITools.SetActive(TgObserver.gameObject, false);
            }
            else
            {
                //设置观战按钮
                if (!TgObserver.gameObject.activeSelf)
                {
                    NGUITools.SetActive(TgObserver.gameObject, true);
                    TgObserver.Set(true);
                    TgRoomGame.Set(false);
                    BtnChannel_Click(null, null, EnumChatChannel.Observer, null);
                }
            }
            grid_Channel.Reposition();
        }
        // The button grids are repositioned after visibility changes.
        GridFunctionUp.Reposition();
        GridFunctionLeft.Reposition();
    }

    /// <summary>
    /// 刷新聊天框
    /// </summary>
    private void RefreshTalkList()
    {
        // Reads the current room's talk data and passes it, with the room, to the talk list.
        RoomData roomData = roomModule.GetCurrentRoomData;
        _roomTalkList.RefreshTalk(roomData.SayData, roomData);
    }

    /// <summary>
    /// 刷新身份列表
    /// </summary>
    /// <param name="type"></param>
    private void RefreshIdentities(MatchGameType type)
    {
        // 设置数据
        Utilities.SetListData(_listIdentities, RoomHelp.GetShowIdentites(type), EventGetItem, EventSetData);
        // Fills the pool with the identities RoomHelp lists for the type, then repositions the
        // grid.
        GridIdentites.Reposition();
    }

    /// <summary>
    /// Applies one identity entry to its row.
    /// </summary>
    private void EventSetData(RoomCIdentityItem arg1, IdentityData arg2)
    {
        arg1.SetItemData(arg2);
    }

    /// <summary>
    /// Each new row is a clone of _prefabIdentity parented under GridIdentites.
    /// </summary>
    private RoomCIdentityItem EventGetItem()
    {
        GameObject go = NGUITools.AddChild(GridIdentites.gameObject, _prefabIdentity);
        return go.GetComponent<RoomCIdentityItem>();
    }

    private void BtnDetail_Click(ButtonScript obj, System.Object args, System.Object param1, System.Object param2)
    {
        UIManager.Instance.OpenMutexUI(false, EnumUIType.theRoomDetailUI, null);
    }

    private void BtnReady_Click(ButtonScript obj, System.Object args, System.Object param1, System.Object param2)
    {
        // Ready and cancel-ready send the same request. Which button shows is decided later by
        // IsReady in RefreshRoomStatus.
        RoomModule.Instance.SendPrepareMessage();
    }

    private void BtnCancelReady_Click(ButtonScript obj, System.Object args, System.Object param1, System.Object param2)
    {
        RoomModule.Instance.SendPrepareMessage();
    }

    private void BtnInviteFirend_Click(ButtonScript obj, System.Object args, System.Object param1, System.Object param2)
    {
        // Returns when ShowUserRoomTips reports false. Otherwise the invite panel opens.
        if (!RoomModule.Instance.ShowUserRoomTips())
        {
            return;
        }
        UIManager.Instance.OpenMutexUI(false, EnumUIType.theFriendInviteUI, null);
    }

    private void BtnSetting_Click(ButtonScript obj, System.Object args, System.Object param1, System.Object param2)
    {
        UIManager.Instance.OpenMutexUI(false, EnumUIType.theRoomCreateUI, null);
    }

    private void ButtonObserver_Click(ButtonScript obj, System.Object args, System.Object param1, System.Object param2)
    {
        UIManager.Instance.OpenMutexUI(false, EnumUIType.theRoomObserverUI, null);
    }

    /// <summary>
    ///隐藏聊天信息
    /// </summary>
    private void ButtonHideChat_Click(ButtonScript obj, System.Object args, System.Object param1, System.Object param2)
    {
        // From 0 the chat content slides away, the state becomes 1, and the open-chat button
        // appears after 0.2 s. From 2 the channel grid slides back to 0. In state 1 the click does
        // nothing.
        if (currentHight == 0)
        {
            TweenPosition tween = Group_ChatContent.GetComponent<TweenPosition>();
            tween.Toggle();
            currentHight = 1;
            base.Invoke("ShowHideOpenChat", 0.2f);
        }
        else if (currentHight == 2)
        {
            TweenPosition tween1 = grid_Channel.GetComponent<TweenPosition>();
            tween1.Toggle();
            currentHight = 0;
            slider_Chat.value = 1.0f;
        }
    }

    /// <summary>
    /// Called by name through Invoke from ButtonHideChat_Click.
    /// </summary>
    private void ShowHideOpenChat()
    {
        button_OpenChat.gameObject.SetActive(true);
    }

    /// <summary>
    /// 打开聊天按钮
    /// </summary>
    private void ButtonOpenChat_Click(ButtonScript obj, System.Object args, System.Object param1, System.Object param2)
    {
        // Acts only in state 1. It slides the chat back to 0, cancels a pending reveal so a quick
        // click within 0.2 s keeps the button hidden, and clears the unread marker.
        if (currentHight == 1)
        {
            TweenPosition tween = Group_ChatContent.GetComponent<TweenPosition>();
            tween.Toggle();
            currentHight = 0;
            base.CancelInvoke("ShowHideOpenChat");
            button_OpenChat.gameObject.SetActive(false);
            RefreshChatPending(string.Empty);
        }
    }

    private void ButtonChat_Click(ButtonScript obj, System.Object args, System.Object param1, System.Object param2)
    {
        // Toggles the channel grid between states 0 and 2. Opening it also hides the identity card
        // and the function buttons.
        if (currentHight == 0)
        {
            TweenPosition tween = grid_Channel.GetComponent<TweenPosition>();
            tween.Toggle();
            currentHight = 2;
            toggle_Identity.gameObject.SetActive(false);
            button_OpenFunction.gameObject.SetActive(false);
            FunctionGroup.SetActive(false);
            slider_Chat.value = 1.0f;
        }
        else if (currentHight == 2)
        {
            TweenPosition tween1 = grid_Channel.GetComponent<TweenPosition>();
            tween1.Toggle();
            currentHight = 0;
            slider_Chat.value = 1.0f;
        }
    }

    /// <summary>
    /// 长按聊天按钮时显示表情和身份卡按钮
    /// </summary>
    public void ShowOpenFunctionButton()
    {
        // Public entry point that shows the function buttons, but only while no chat panel is slid
        // out. The identity card is included only for players with room rights.
        if (currentHight == 0)
        {
            if (RoomModule.Instance.CanUseRoom())
            {
                toggle_Identity.gameObject.SetActive(true);
            }
            button_OpenFunction.gameObject.SetActive(true);
            FunctionGroup.SetActive(true);
        }
    }

    /// <summary>
    //// 自动打开身份卡
    /// </summary>
    private void ClickButtonIdentity()
    {
        // A parameterless wrapper, needed because Invoke calls methods by name with no arguments.
        ButtonIdentity_Click(null, null, null, null);
    }

    /// <summary>
    /// 操作身份卡
    /// </summary>
    private void ButtonIdentity_Click(ButtonScript obj, System.Object args, System.Object param1, System.Object param2)
    {
        // Expects all four components on toggle_Identity and toggles them together, so each call
        // reverses the previous flip. The collider stays off until EnableButtonIdentity is called,
        // which blocks clicks in the meantime.
        TweenScale tweenScale = toggle_Identity.GetComponent<TweenScale>();
        TweenPosition tweenPosition = toggle_Identity.GetComponent<TweenPosition>();
        TweenRotation tweenAngle = toggle_Identity.GetComponent<TweenRotation>();
        IdentityCardDepth identityDepth = toggle_Identity.GetComponent<IdentityCardDepth>();
        tweenScale.Toggle();
        tweenPosition.Toggle();
        tweenAngle.Toggle();
        identityDepth.Toggle();
        BoxCollider button_Collider = toggle_Identity.GetComponent<BoxCollider>();
        button_Collider.enabled = false;
    }

    public void EnableButtonIdentity()
    {
        BoxCollider button_Collider = toggle_Identity.GetComponent<BoxCollider>();
        button_Collider.enabled = true;
    }

    private void ButtonPlayerInteractive_Click(ButtonScript obj, System.Object args, System.Object param1, System.Object param2)
    {
        // Reuses the interaction UI if it already exists. Otherwise it opens it as a mutex UI.
        GameObject _goPlayerInteractiveUI = UIManager.Instance.GetUIObject(EnumUIType.thePlayerInteractiveUI);
        if (_goPlayerInteractiveUI == null)
        {
            UIManager.Instance.OpenMutexUI(false, EnumUIType.thePlayerInteractiveUI);
        }
        else
        {
            _goPlayerInteractiveUI.SetActive(true);
        }
    }

    public void OpenInteractiveUI()
    {
        // The panel is created and initialised on first use and switched on every call.
        if (_interactUI == null)
        {
            _interactUI = NGUITools.AddChild(gameObject, ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/Panel_InteractActionUI") as GameObject).GetComponent<InteractActionUI>();
            _interactUI.Initial(this);
        }
        _interactUI.SwitchStatus();
        // When shown, the chat ends slid away in state 1. Example: from state 2, the first call
        // goes 2→0 and the second goes 0→1. From state 1 the first call does nothing and no second
        // call follows.
        if (_interactUI.IsShow)
        {
            ButtonHideChat_Click(null, null, null, null);
            if (currentHight == 0)
            {
                ButtonHideChat_Click(null, null, null, null);
            }
        }
        else
        {
            // When hidden, the chat slides back in from state 1.
            ButtonOpenChat_Click(null, null, null, null);
        }

    }

    /// <summary>
    /// The four screen effects played by PlayTargetScreenEffect. Each must be assigned before its
    /// code arrives.
    /// </summary>
    public TweenScreenEffect kiss = null;
    public TweenScreenEffect flower = null;
    public TweenScreenEffect egg = null;
    public TweenScreenEffect mood = null;
    private int _tempTime = 0;

    /// <summary>
    /// 打开互动界面
    /// </summary>
    private void BtnInteractAction_Click(ButtonScript obj, System.Object args, System.Object param1, System.Object param2)
    {
        OpenInteractiveUI();
    }

    /// <summary>
    /// 接收到需要表现目标身上有屏幕特效
    /// </summary>
    /// <param name="notify"></param>
    private void PlayTargetScreenEffect(Notification notify)
    {
        // targetScreenEffect is a numeric string, and int.Parse throws FormatException for
        // anything else. Codes 1–4 pick kiss, flower, egg and mood, and other codes play nothing.
        InteractPrototype interactPrototype = notify.Content as InteractPrototype;
        int targetScreenEffect = int.Parse(interactPrototype.targetScreenEffect);
        switch (targetScreenEffect)
        {
            case 1:
                kiss.Play();
                break;
            case 2:
                flower.Play();
                break;
            case 3:
                egg.Play();
                break;
            case 4:
                mood.Play();
                break;
        }
    }

    /// <summary>
    /// 关闭其它房间相关的UI
    /// </summary>
    public static void CloseOtherUI()
    {
        // Static so it can be called without an instance. It closes the five room-related mutex
        // UIs, and RefreshSpeakStatus uses it when the local turn to speak begins.
        UIManager.Instance.CloseMutexUI(EnumUIType.theRoomCreateUI, EnumUIType.theFriendInviteUI, EnumUIType.theRoomDetailUI, EnumUIType.theRoomObserverUI, EnumUIType.thePlayerInteractiveUI);
    }
}
