/*
 * Main lobby panel: wires the buttons for matching, bullet screen, sharing, the strategy page,
 * notice, mail and settings, and keeps the fight button, the mail marker and the bullet-screen
 * view in step through notifications. Start subscribes to three MessageController events that
 * OnDestroy removes, adds the role-info and bullet-screen input prefabs as children, and applies
 * the mail count and bullet-screen state once. The bullet-screen detail view is created on first
 * use and afterwards only shown or hidden.
 */
using UnityEngine;

public class FightPanelUI : MonoBehaviour
{
    public UIButton BtnBulletScreen; //弹幕
    public UIButton BtnShareGame;
    public UIButton button_Strategy;
    public UIButton button_Notice;
    public UIButton button_Mail;
    public UIButton button_Fight;
    public UIButton button_Setting;
    public GameObject ObjPendingMail;
    public TweenPosition TwFuncPosition;

    /// <summary>
    /// Created by the first EventShowBulletScreen call and reused afterwards.
    /// </summary>
    private BulletScreenDetail _bulletScreen;
    private PlayerModule playerModule;

    void Start()
    {
        this.playerModule = ModuleManager.Instance.GetModule<PlayerModule>();
        UIExtraManager.SetButtonEventHandler(BtnShareGame.gameObject, EnumButtonEvent.OnClick, BtnShareGame_Click);
        UIExtraManager.SetButtonEventHandler(this.button_Fight.gameObject, EnumButtonEvent.OnClick, ButtonFight_Click);
        UIExtraManager.SetButtonEventHandler(this.button_Strategy.gameObject, EnumButtonEvent.OnClick, ButtonStrategy_Click);
        UIExtraManager.SetButtonEventHandler(this.button_Notice.gameObject, EnumButtonEvent.OnClick, ButtonNotice_Click);
        UIExtraManager.SetButtonEventHandler(this.button_Mail.gameObject, EnumButtonEvent.OnClick, ButtonMail_Click);
        UIExtraManager.SetButtonEventHandler(this.button_Setting.gameObject, EnumButtonEvent.OnClick, ButtonSetting_Click);
        UIExtraManager.SetButtonEventHandler(this.BtnBulletScreen.gameObject, EnumButtonEvent.OnClick, BulletScreen_Click);

        Singleton<MessageController>.Instance.AddNotification("CancelMatch", this.CancelMatch);
        Singleton<MessageController>.Instance.AddNotification("game_bullet_screen_show", EventShowBulletScreen);
        Singleton<MessageController>.Instance.AddNotification("game_email_event", EventRefreshEmailCount);

        GameObject roleInfoGO = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/RoleInfoItem") as GameObject;
        NGUITools.AddChild(base.gameObject, roleInfoGO);

        GameObject objInput = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/BulletScreenInputItem") as GameObject;
        NGUITools.AddChild(base.gameObject, objInput);

        RefreshEmailCount();
        // Called with null to apply the current bullet-screen state at startup; the handler does
        // not read the notification.
        EventShowBulletScreen(null);
    }

    private void EventRefreshRoleInfo(Notification notify)
    {
    }

    private void EventRefreshEmailCount(Notification notify)
    {
        RefreshEmailCount();
    }

    private void RefreshEmailCount()
    {
        int count = ModuleManager.Instance.GetModule<EmailModule>().EmailCount;
        // The pending-mail marker shows for any non-zero EmailCount.
        Utilities.SetActive(this.ObjPendingMail, count != 0);
    }

    private void TexPlayerIcone_Click(ButtonScript obj, object args, object param1, object param2)
    {
        UIManager.Instance.OpenMutexUI(false, true, EnumUIType.theRoleDetailUI, playerModule.Role.RoleID);
    }

    /// <summary>
    /// 弹幕
    /// </summary>
    private void BulletScreen_Click(ButtonScript obj, object args, object param1, object param2)
    {
        BulletScreenModule module = ModuleManager.Instance.GetModule<BulletScreenModule>();
        // Flips the module's flag; EventShowBulletScreen is what shows or hides the view.
        module.SetBulletScreenState(!module.IsShowBulletScreen);
    }

    private void BtnShareGame_Click(ButtonScript obj, object args, object param1, object param2)
    {
        ShareObject shareObj = new ShareObject();
        DeviceUtility.Instance.ShareGame(shareObj);
    }

    private void ButtonFight_Click(ButtonScript obj, object args, object param1, object param2)
    {
        PlayerModule module = ModuleManager.Instance.GetModule<PlayerModule>();
        // Matching needs Role.Money of at least loginInfo.beginCoin: with beginCoin 100 and Money
        // 99 a tip is shown and no request is sent, while equal amounts pass.
        if (module.loginInfo.beginCoin > module.Role.Money)
        {
            UIPanelManager.Instance.OpenMessageTips("至少需要[ff0000]" + module.loginInfo.beginCoin + "[-]金币才能开始游戏", 3f);
        }
        else
        {
            GameModule module2 = ModuleManager.Instance.GetModule<GameModule>();
            // The match type comes from SettingManager.
            module2.SendMatchGame(Singleton<SettingManager>.Instance.GetMatchGameType());
        }
    }

    private void ButtonSetting_Click(ButtonScript obj, object args, object param1, object param2)
    {
        // The settings, notice and mail screens all open through OpenMutexUI with an empty
        // argument array.
        UIManager.Instance.OpenMutexUI(false, true, EnumUIType.theSettingUI, new object[0]);
    }

    private void ButtonStrategy_Click(ButtonScript obj, object args, object param1, object param2)
    {
        Application.OpenURL("http://strategy.example/#4");
    }

    private void ButtonNotice_Click(ButtonScript obj, object args, object param1, object param2)
    {
        UIManager.Instance.OpenMutexUI(false, true, EnumUIType.theNoticeUI, new object[0]);
    }

    private void ButtonMail_Click(ButtonScript obj, object args, object param1, object param2)
    {
        UIManager.Instance.OpenMutexUI(false, true, EnumUIType.theEmailUI, new object[0]);
    }

    void OnDestroy()
    {
        // Removes the same three handlers Start added, so a destroyed panel no longer receives
        // them.
        Singleton<MessageController>.Instance.RemoveNotification("CancelMatch", this.CancelMatch);
        Singleton<MessageController>.Instance.RemoveNotification("game_bullet_screen_show", EventShowBulletScreen);
        Singleton<MessageController>.Instance.RemoveNotification("game_email_event", EventRefreshEmailCount);
    }

    private void CancelMatch(Notification notify)
    {
        // Any non-null content hides the fight button; null content shows it again.
        if (notify.Content != null)
        {
            this.button_Fight.gameObject.SetActive(false);
        }
        else
        {
            this.button_Fight.gameObject.SetActive(true);
        }
    }

    private void EventShowBulletScreen(Notification notify)
    {
        // The detail view is created once, as a child of this panel.
        if (_bulletScreen == null)
        {
            GameObject dtlObj = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/BulletScreenDetail") as GameObject;
            GameObject goDtl = NGUITools.AddChild(this.gameObject, dtlObj);
            _bulletScreen = goDtl.GetComponent<BulletScreenDetail>();
        }
        bool isShow = ModuleManager.Instance.GetModule<BulletScreenModule>().IsShowBulletScreen;
        Utilities.SetActive(_bulletScreen.gameObject, isShow);
        // The toggle is set from the module so the button matches the view even when the change
        // came from elsewhere.
        BtnBulletScreen.GetComponent<UIToggle>().value = isShow;
    }
}
