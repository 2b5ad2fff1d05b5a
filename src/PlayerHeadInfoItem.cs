/*
 * Head label that follows a RoleSprite's head point and shows the player's name and seat. It also
 * shows status icons laid out by grid_Info: identity, dead, ready, speaking, cop and elector. Init
 * fills the current state from GameModule and RoomModule, then subscribes to MessageController
 * notifications. Each handler checks the seat Index, toggles one icon, and then repositions the
 * grid so the visible icons pack together. OnDestroy unsubscribes. The label also queues up to ten
 * floating interaction icons, removing one each time a tween finishes.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 玩家头像信息条目
/// </summary>
public class PlayerHeadInfoItem : MonoBehaviour
{
    /// <summary>
    /// 角色名称
    /// </summary>
    public UILabel label_Name;

    /// <summary>
    /// 索引
    /// </summary>
    public UILabel label_Index;

    public UIGrid grid_Info;

    /// <summary>
    /// 角色身份
    /// </summary>
    public UISprite sprite_Identity;

    /// <summary>
    /// 角色死亡
    /// </summary>
    public UISprite sprite_Dead;

    /// <summary>
    /// 角色准备
    /// </summary>
    public UISprite sprite_Ready;

    /// <summary>
    /// 说话
    /// </summary>
    public UISprite sprite_Speak;

    /// <summary>
    /// 警徽
    /// </summary>
    public UISprite sprite_Cop;

    /// <summary>
    /// 警长竞选中
    /// </summary>
    public UISprite sprite_Elector;

    /// <summary>
    /// Set by Init and read by every handler. The subscriptions are made at the end of Init, so
    /// this is already set when they fire.
    /// </summary>
    private RoleSprite owner;

    private GameModule gameModule;

    private RoomModule roomModule;

    /// <summary>
    /// 互动图标预设
    /// </summary>
    private GameObject interactiveIconPrefab;

    public void Init(RoleSprite roleSprite)
    {
        // AddHeadInteractiveIcon uses this prefab, so Init must run before that method.
        interactiveIconPrefab = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/HeadInteractiveIcon") as GameObject;
        owner = roleSprite;
        label_Name.text = roleSprite.BattlePlayerData.Name;
        // The local player's name is green and every other player's is white.
        if (roleSprite.BattlePlayerData.IsPlayerSelf)
        {
            label_Name.color = new Color(83f / 255f, 230f / 255f, 156f / 255f);
            label_Name.effectColor = new Color(0, 69f / 255f, 42f / 255f);
        }
        else
        {
            label_Name.color = Color.white;
            label_Name.effectColor = new Color(82f / 255f, 53f / 255f, 60f / 255f);
        }
        label_Index.text = roleSprite.BattlePlayerData.Index.ToString();
        // UIFollowTarget keeps this label over the head point, mapping from the main camera to the
        // UI camera. It must be on the same object.
        UIFollowTarget t = base.GetComponent<UIFollowTarget>();
        t.target = roleSprite.HeadPoint;
        t.uiCamera = Game.Instance.mainUICamera.cachedCamera;
        t.gameCamera = Camera.main;

        // Every icon is hidden first, then shown again below from current data.
        sprite_Identity.gameObject.SetActive(false);
        sprite_Dead.gameObject.SetActive(false);
        sprite_Ready.gameObject.SetActive(false);
        sprite_Speak.gameObject.SetActive(false);
        sprite_Cop.gameObject.SetActive(false);
        sprite_Elector.gameObject.SetActive(false);

        grid_Info.Reposition();

        gameModule = ModuleManager.Instance.GetModule<GameModule>();
        roomModule = ModuleManager.Instance.GetModule<RoomModule>();
        RefreshReadyStatus();

        var playerData = gameModule.GetSelfData();
        
        // Only a Prophet sees identity marks. A stored SeerPlayersDict value of 1 shows the good
        // icon, and any other value shows the bad one.
        if (playerData != null && playerData.Identity == EnumPlayerIdentity.Prophet)
        {
            if (gameModule.SeerPlayersDict.ContainsKey(roleSprite.BattlePlayerData.RoleID))
            {
                ShowIdentity(true, gameModule.SeerPlayersDict[roleSprite.BattlePlayerData.RoleID] == 1);
            }
        }

        // Each of the three dead statuses shows the dead mark.
        if (roleSprite.BattlePlayerData.Status == EnumPlayerStatus.Dead || roleSprite.BattlePlayerData.Status == EnumPlayerStatus.DeadLeave
            || roleSprite.BattlePlayerData.Status == EnumPlayerStatus.DeadOffLine)
        {
            ShowDead();
        }
        ShowCop(roleSprite.BattlePlayerData.IsCop);

        // The speaking icon follows the room's current SayData index, and only when room and
        // SayData both exist.
        if (roomModule.GetCurrentRoomData != null && roomModule.GetCurrentRoomData.SayData != null)
        {
            ShowSpeak(owner.BattlePlayerData.Index == roomModule.GetCurrentRoomData.SayData.CurrentIndex);
        }

        Singleton<MessageController>.Instance.AddNotification("PlayerReadyStatusChange", PlayerReadyStatusChange);
        Singleton<MessageController>.Instance.AddNotification("PlayerStatusChange", PlayerStatusChange);
        Singleton<MessageController>.Instance.AddNotification("PlayerCopStatusChange", PlayerCopStatusChange);
        Singleton<MessageController>.Instance.AddNotification("SeerShowPlayerIdentity", SeerShowPlayerIdentity);
        // "room_talk_list" and "mic_current_speak" share one handler.
        Singleton<MessageController>.Instance.AddNotification("room_talk_list", PlayerTalkStatusChange);

        Singleton<MessageController>.Instance.AddNotification("mic_current_speak", PlayerTalkStatusChange);
        Singleton<MessageController>.Instance.AddNotification("room_data_refresh", RefreshPlayerStatus);
        //警长竞选中
        Singleton<MessageController>.Instance.AddNotification("PlayerElectorStatusChange", PlayerElectorStatusChange);

        Singleton<MessageController>.Instance.AddNotification("CampaignsheriffExit", CampaignsheriffExit);
    }

    /// <summary>
    /// Only RefreshAllData re-reads the ready state; null content and other actions are ignored.
    /// </summary>
    private void RefreshPlayerStatus(Notification notify)
    {
        if (notify.Content != null)
        {
            EnumRoomActionType _EnumRoomActionType = (EnumRoomActionType)notify.Content;
            switch (_EnumRoomActionType)
            {
                case EnumRoomActionType.RefreshAllData:
                    {
                        RefreshReadyStatus();
                    }
                    break;
                default:
                    break;
            }
        }
    }

    private void RefreshReadyStatus()
    {
        if (roomModule.GetCurrentRoomData != null)
        {
            // The ready marker shows only while the room is in Ready status, so it clears once the
            // game starts.
            if (roomModule.GetCurrentRoomData.Status == EnumRoomStatus.Ready)
            {
                sprite_Ready.gameObject.SetActive(owner.BattlePlayerData.IsReady);
            }
            else
            {
                sprite_Ready.gameObject.SetActive(false);
            }
            grid_Info.Reposition();
        }
    }

    /// <summary>
    /// Updates the name and seat text only, leaving the icons as they are.
    /// </summary>
    public void Refresh()
    {
        label_Name.text = owner.BattlePlayerData.Name;
        label_Index.text = owner.BattlePlayerData.Index.ToString();
    }

    /// <summary>
    /// Hides all icons and restores the name colours, which undoes the grey set by ShowDead.
    /// </summary>
    public void Reset()
    {
        sprite_Identity.gameObject.SetActive(false);
        sprite_Dead.gameObject.SetActive(false);
        sprite_Ready.gameObject.SetActive(false);
        sprite_Speak.gameObject.SetActive(false);
        sprite_Cop.gameObject.SetActive(false);
        sprite_Elector.gameObject.SetActive(false);

        if (owner.BattlePlayerData.IsPlayerSelf)
        {
            label_Name.color = new Color(83f / 255f, 230f / 255f, 156f / 255f);
            label_Name.effectColor = new Color(0, 69f / 255f, 42f / 255f);
        }
        else
        {
            label_Name.color = Color.white;
            label_Name.effectColor = new Color(82f / 255f, 53f / 255f, 60f / 255f);
        }

        grid_Info.Reposition();
    }

    private void PlayerReadyStatusChange(Notification notify)
    {
        // Sender must be a BattlePlayerData and Content a bool; other seats are ignored.
        BattlePlayerData playerData = notify.Sender as BattlePlayerData;
        if (owner.BattlePlayerData.Index == playerData.Index)
        {
            ShowReady((bool)notify.Content);
        }
    }

    /// <summary>
    /// Only death statuses act here; nothing in this handler hides the dead mark again, only Reset
    /// does.
    /// </summary>
    private void PlayerStatusChange(Notification notify)
    {
        BattlePlayerData playerData = notify.Sender as BattlePlayerData;
        if (owner.BattlePlayerData.Index == playerData.Index)
        {
            if ((EnumPlayerStatus)notify.Content == EnumPlayerStatus.Dead || (EnumPlayerStatus)notify.Content == EnumPlayerStatus.DeadLeave
                || (EnumPlayerStatus)notify.Content == EnumPlayerStatus.DeadOffLine)
            {
                ShowDead();
            }
        }
    }

    private void PlayerCopStatusChange(Notification notify)
    {
        BattlePlayerData playerData = notify.Sender as BattlePlayerData;
        if (owner.BattlePlayerData.Index == playerData.Index)
        {
            ShowCop((bool)notify.Content);
        }
    }

    private void SeerShowPlayerIdentity(Notification notify)
    {
        BattlePlayerData playerData = notify.Sender as BattlePlayerData;
        if (owner.BattlePlayerData.Index == playerData.Index)
        {
            ShowIdentity(true, (bool)notify.Content);
        }
    }

    /// <summary>
    /// Null content means the speaker is re-read from room data; otherwise Content is the speaking
    /// seat index.
    /// </summary>
    private void PlayerTalkStatusChange(Notification notify)
    {
        if (notify.Content == null)
        {
            if (roomModule.GetCurrentRoomData != null && roomModule.GetCurrentRoomData.SayData != null)
            {
                ShowSpeak(owner.BattlePlayerData.Index == roomModule.GetCurrentRoomData.SayData.CurrentIndex);
            }
            return;
        }
        ShowSpeak(owner.BattlePlayerData.Index == (int)notify.Content);
    }

    /// <summary>
    /// 警长竞选中
    /// </summary>
    /// <param name="notify"></param>
    private void PlayerElectorStatusChange(Notification notify)
    {
        //竞选者列表
        List<int> electorList = notify.Content as List<int>;

        // Content is the list of seat indexes still running, so each label sets its own elector
        // icon from membership.
        ShowElector(electorList.Contains(owner.BattlePlayerData.Index));
    }

    /// <summary>
    /// 退出选警长面板
    /// </summary>
    /// <param name="notify"></param>
    private void CampaignsheriffExit(Notification notify)
    {
        // Only the seat that left has its elector icon cleared; other labels are untouched.
        int index = (int)notify.Content;
        if (index == owner.BattlePlayerData.Index)
        {
            ShowElector(false);
        }

    }

    /// <summary>
    /// The local player's identity is checked again here, so a SeerShowPlayerIdentity for a player
    /// who is not the Prophet only hides the icon.
    /// </summary>
    private void ShowIdentity(bool isShow, bool isNice = true)
    {
        var playerData = gameModule.GetSelfData();

        if (playerData == null)
        {
            sprite_Identity.gameObject.SetActive(false);
            grid_Info.Reposition();
            return;
        }
        if (playerData.Identity != EnumPlayerIdentity.Prophet)
        {
            sprite_Identity.gameObject.SetActive(false);
            grid_Info.Reposition();
            return;
        }
        
        sprite_Identity.gameObject.SetActive(isShow);
        if (isNice)
        {
            sprite_Identity.spriteName = "lrs_ui_haoren";
        }
        else
        {
            sprite_Identity.spriteName = "lrs_ui_huairen";
        }
        grid_Info.Reposition();
    }

    private void ShowReady(bool isShow)
    {
        sprite_Ready.gameObject.SetActive(isShow);
        grid_Info.Reposition();
    }

    private void ShowSpeak(bool isShow)
    {
        sprite_Speak.gameObject.SetActive(isShow);
        grid_Info.Reposition();
    }

    private void ShowCop(bool isShow)
    {
        sprite_Cop.gameObject.SetActive(isShow);
        grid_Info.Reposition();
    }

    private void ShowDead()
    {
        // Only other players' names turn grey; the local player's name stays green.
        if (!owner.BattlePlayerData.IsPlayerSelf)
        {
            label_Name.color = new Color(175f / 255f, 175f / 255f, 175f / 255f);
            label_Name.effectColor = new Color(47f / 255f, 64f / 255f, 83f / 255f);
        }
        sprite_Dead.gameObject.SetActive(true);
        grid_Info.Reposition();
    }

    private void ShowElector(bool isShow)
    {
        sprite_Elector.gameObject.SetActive(isShow);
        grid_Info.Reposition();
    }

    private void OnDestroy()
    { 
        Singleton<MessageController>.Instance.RemoveNotification("PlayerReadyStatusChange", PlayerReadyStatusChange);
        Singleton<MessageController>.Instance.RemoveNotification("PlayerStatusChange", PlayerStatusChange);
        Singleton<MessageController>.Instance.RemoveNotification("PlayerCopStatusChange", PlayerCopStatusChange);
        Singleton<MessageController>.Instance.RemoveNotification("SeerShowPlayerIdentity", SeerShowPlayerIdentity);
        Singleton<MessageController>.Instance.RemoveNotification("room_talk_list", PlayerTalkStatusChange);
        Singleton<MessageController>.Instance.RemoveNotification("mic_current_speak", PlayerTalkStatusChange);
        Singleton<MessageController>.Instance.RemoveNotification("room_data_refresh", RefreshPlayerStatus);

        Singleton<MessageController>.Instance.RemoveNotification("PlayerElectorStatusChange", PlayerElectorStatusChange);
        Singleton<MessageController>.Instance.RemoveNotification("CampaignsheriffExit", CampaignsheriffExit);

        headInteractiveIconList.Clear();
    }

    /// <summary>
    /// 角色互动图标列表
    /// </summary>
    private List<UISprite> headInteractiveIconList = new List<UISprite>();

    /// <summary>
    /// 角色互动消息
    /// </summary>
    /// <param name="interactPrototype"></param>
    public void AddHeadInteractiveIcon(InteractPrototype interactPrototype)
    {
        // At most ten icons are shown at once, and extra icons are dropped. An interaction with an
        // empty Name adds nothing.
        if (headInteractiveIconList.Count >= 10)
        {
            return;
        }
        if (interactPrototype.Name == "")
            return;

        GameObject go = NGUITools.AddChild(this.gameObject, interactiveIconPrefab);
        UISprite sprite_Icon = go.GetComponent<UISprite>();
        sprite_Icon.spriteName = interactPrototype.headIcon;
        sprite_Icon.MakePixelPerfect();
        // The icon is scaled to 70% of its pixel-perfect size with integer division, so a width of
        // 64 becomes 44.
        sprite_Icon.width = sprite_Icon.width * 70 / 100;
        sprite_Icon.height = sprite_Icon.height * 70 / 100;

        TweenPosition tweenPosition = go.GetComponent<TweenPosition>();
        // Every icon's tween finish calls OnFinished.
        EventDelegate.Add(tweenPosition.onFinished, OnFinished);

        headInteractiveIconList.Add(sprite_Icon);
    }

    /// <summary>
    /// Destroys the icon at index 0, the oldest one, not necessarily the one whose tween fired. An
    /// empty list does nothing.
    /// </summary>
    public void OnFinished()
    {
        if (headInteractiveIconList.Count != 0)
        {
            UnityEngine.Object.Destroy(headInteractiveIconList[0].gameObject);
            headInteractiveIconList.RemoveAt(0);
        }
    }
}
