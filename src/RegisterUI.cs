/*
 * Account login and registration screen. On load it starts GameNet, connects over WebSocket to the
 * game server IP of the first server entry, listens for account-info and forced-login
 * notifications, and wires the buttons. On data load it adds the platform login buttons and makes
 * sure there is an account. It then polls until the connection is up and applies that account,
 * which fills the inputs and either sends a login or, in test mode, shows the input box. Login
 * sends Login or Register, chosen by isRegister, with the trimmed input values. A forced-login
 * notification asks the user before sending ForceLogin.
 */
using System.Collections;
using UnityEngine;

public class RegisterUI : BaseUI
{
    public UIButton BtnLogin;
    public UIButton BtnRegister;

    public GameObject GoInput;
    public UIInput IpUsername;
    public UIInput IpPassword;
    public UIButton BtnOK;
    public UIButton BtnClose;

    public UIButton BtnLogo;

    public override EnumUIType GetUIType()
    {
        return EnumUIType.theRegisterUI;
    }

    protected override void OnLoad()
    {
        PlayerModule playerModule = ModuleManager.Instance.GetModule<PlayerModule>();
        Singleton<GameNet>.Instance.OnInit();
        // serverInfoList must hold at least one entry, or this indexing throws.
        Singleton<GameNet>.Instance.Connect("ws://" + playerModule.loginInfo.serverInfoList[0].gameServerIP + ":9092/socket.io/?EIO=4&transport=websocket");
        GameDebug.Log(DeviceUtility.Instance.GetServerAddress());

        Singleton<MessageController>.Instance.AddNotification("login_account_info", EventLoginAccount);
        Singleton<MessageController>.Instance.AddNotification("ForceLogin", ForceLogin);

        UIExtraManager.SetButtonEventHandler(BtnLogin.gameObject, EnumButtonEvent.OnClick, this.BtnLogin_Click);
        UIExtraManager.SetButtonEventHandler(BtnRegister.gameObject, EnumButtonEvent.OnClick, this.BtnRegister_Click);
        UIExtraManager.SetButtonEventHandler(BtnOK.gameObject, EnumButtonEvent.OnClick, this.BtnOK_Click);
        UIExtraManager.SetButtonEventHandler(BtnClose.gameObject, EnumButtonEvent.OnClick, this.BtnClose_Click);

        // The logo handler, which reveals the Login and Register buttons, is hooked only in test
        // mode.
        if (Game.Instance.isTest)
        {
            UIExtraManager.SetButtonEventHandler(BtnLogo.gameObject, EnumButtonEvent.OnClick, this.BtnLogo_Click);

        }

        // The input box starts hidden until a button, or test mode in SetAccountLogin, shows it.
        ShowInput(false);
        base.OnLoad();
    }

    protected override void OnLoadData()
    {
        base.OnLoadData();

        // The platform login buttons are added as a new child each time data loads.
        NGUITools.AddChild(this.gameObject, ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/AccountPlatform")  as GameObject);

        // IsAutoLogin is set false before LoadAccountInfo runs; unless that call changes it, the
        // saved account only fills the inputs and does not trigger a login.
        if (_account == null)
        {
            _account = new AccountSp();
            _account.IsAutoLogin = false;
            _account.LoadAccountInfo();
        }

        StartCoroutine(AutoLogin());
    }

    protected override void SetUI(params object[] uiParams)
    {
        base.SetUI(uiParams);

        if (uiParams != null && uiParams.Length > 0)
        {
                // An argument that is not an AccountSp becomes null through as, and OnLoadData
                // then loads the saved account.
                _account = uiParams[0] as AccountSp;
        }
        else
        {
            _account = null;
        }
    }

    void EventLoginAccount(Notification notify)
    {
        SetAccountLogin(notify.Content as AccountSp);
    }

    void SetAccountLogin(AccountSp act)
    {
        // A null account leaves the inputs and the input box untouched.
        if (act != null)
        {
            string username = act.UserName;
            string password = act.Password;

            // An account arriving here is always sent as a login, never as a registration.
            this.isRegister = false;
            this.IpPassword.value = password;
            this.IpUsername.value = username;

            #region 根据情况 自动登录或者 显示输入框
            if (act.IsAutoLogin)
            {
                Login();
            }
            else
            {
                // Outside test mode the input box stays hidden when auto-login is off.
                if (Game.Instance.isTest)
                    ShowInput(true);

            }
            #endregion
        }
    }


    private AccountSp _account;
    IEnumerator AutoLogin()
    {
        // Checks every half second until GameNet reports connected, then applies _account once.
        // There is no timeout.
        while (true)
        {
            if (Singleton<GameNet>.Instance.IsConnected)
            {
                SetAccountLogin(_account);
                break;
            }
            else
            {
                yield return new WaitForSeconds(0.5f);
            }
        }
    }


    void BtnOK_Click(ButtonScript obj, object args, object param1, object param2)
    {
        AccountSp act = new AccountSp();
        act.UserName = IpUsername.value.Trim();
        act.Password = IpPassword.value.Trim();
        act.SaveAccount();      //保存账号
        // Login reads the input fields again instead of act, applying the same trimming.
        Login();
    }

    /** 是否确认注册 */
    private bool isRegister;

    /// <summary>
    /// isRegister is set by the Register button and cleared by the Login button and by incoming
    /// accounts.
    /// </summary>
    void Login()
    {
        MessageID MsgName = MessageID.Login;
        if (isRegister)
        {
            MsgName = MessageID.Register;
        }

        JSONObject json = new JSONObject();
        json.AddField("username", IpUsername.value.Trim());
        json.AddField("password", IpPassword.value.Trim());

        Singleton<GameNet>.Instance.Send(MsgName, json);
    }

    void BtnRegister_Click(ButtonScript obj, object args, object param1, object param2)
    {
        isRegister = true;
        // The fields are cleared so a new account is typed from scratch.
        this.IpUsername.value = string.Empty;
        this.IpPassword.value = string.Empty;
        ShowInput(true);
    }

    void BtnLogin_Click(ButtonScript obj, object args, object param1, object param2)
    {
        isRegister = false;
        this.IpUsername.value = string.Empty;
        this.IpPassword.value = string.Empty;
        ShowInput(true);
    }

    void BtnClose_Click(ButtonScript obj, object args, object param1, object param2)
    {
        // Closing clears the fields but leaves isRegister as it was.
        this.IpUsername.value = string.Empty;
        this.IpPassword.value = string.Empty;
        ShowInput(false);
    }

    void ShowInput(bool isShow)
    {
        GoInput.SetActive(isShow);
    }

    protected override void OnRelease()
    {
        base.OnRelease();
        // The listeners come off at release, so notifications stop reaching this UI.
        Singleton<MessageController>.Instance.RemoveNotification("login_account_info", EventLoginAccount);
        Singleton<MessageController>.Instance.RemoveNotification("ForceLogin", ForceLogin);
    }

    private void ForceLogin(Notification notify)
    {
        // Confirming resends the credentials as a ForceLogin message; cancelling does nothing.
        UIPanelManager.Instance.OpenDoubleMessageBox("您已登录，是否强制登陆", ConfireHandler, CancelHandler);
    }
    void ConfireHandler(ButtonScript obj, object args, object param1, object param2)
    {
        GameDebug.Log("强制登陆");
        // Uses whatever the input fields hold at confirm time.
        JSONObject json = new JSONObject();
        json.AddField("username", IpUsername.value.Trim());
        json.AddField("password", IpPassword.value.Trim());

        Singleton<GameNet>.Instance.Send(MessageID.ForceLogin, json);
    }

    void CancelHandler(ButtonScript obj, object args, object param1, object param2)
    {

    }

    void BtnLogo_Click(ButtonScript obj, object args, object param1, object param2)
    {
        // Brings back the Login and Register buttons.
        BtnLogin.gameObject.SetActive(true);
        BtnRegister.gameObject.SetActive(true);
    }
}
