/*
 * Runs a timed loading bar, then fetches the server configuration and decides whether this
 * client's version may play. Once Start has run, Update advances the bar by 5 each frame, triggers
 * resource collection at 50 and sends the "GetServerInfo" request at 100. The reply stores a
 * LoginInfo in PlayerModule and then either opens registration or shows a blocking message whose
 * confirm button quits. A network error notification shows a notice and retries the same request
 * after five seconds.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ResourceUpdataUI : BaseUI
{
    public UISlider Slider_Progress;
    /// <summary>
    /// Progress from 0 to 100; the slider shows it divided by 100.
    /// </summary>
    private int loadStep;
    private bool isStart;

    public override EnumUIType GetUIType()
    {
        return EnumUIType.theResourceUpdataUI;
    }

    private void Start()
    {
        isStart = true;
        SetLoadingStep(loadStep);

        Singleton<MessageController>.Instance.AddNotification("GetServerInfo", GetServerInfo);
        Singleton<MessageController>.Instance.AddNotification("http_msg_error", GetServerExceptionNotify);
    }

    private void OnDestroy()
    {
        Singleton<MessageController>.Instance.RemoveNotification("GetServerInfo", GetServerInfo);
        Singleton<MessageController>.Instance.RemoveNotification("http_msg_error", GetServerExceptionNotify);
    }

    private void Update()
    {
        if (isStart == false)
        {
            return;
        }
        // Steps of 5 reach exactly 50 on the tenth frame, so collection runs once, and reach 100
        // on the twentieth, when the loop stops.
        loadStep += 5;
        if (loadStep == 50)
        {
            Game.Instance.ResourcesCollection();
        }
        else if (loadStep >= 100)
        {
            isStart = false;
            Dictionary<string, object> paramValues = new Dictionary<string, object>();
            Notification notify = new Notification("GetServerInfo", this, null, paramValues);
            Singleton<HttpTranslateManager>.Instance.SendMessage(notify, "http://game.example/game/config", false);
        }
        SetLoadingStep(loadStep);
    }

    public void SetLoadingStep(int step)
    {
        Slider_Progress.value = step * 0.01f;
    }

    private void GetServerInfo(Notification notify)
    {
        if (notify == null || notify.Content == null)
        {
            Debug.Log("获取服务器信息为空。。。");
            return;
        }
        // Any other notification name skips parsing and checks the version against the login info
        // already stored.
        if (notify.Name.Equals("GetServerInfo"))
        {

            Dictionary<string, object> outparam = notify.Content as Dictionary<string, object>;
            LoginInfo LoginInfo = new LoginInfo();
            LoginInfo.Parse(outparam);
            PlayerModule m_module = ModuleManager.Instance.GetModule<PlayerModule>();
            m_module.loginInfo = LoginInfo;
        }

        // Closes a box left from an earlier attempt before the version result is shown.
        UIPanelManager.Instance.CloseMessageBox(false);
        if (CheckVersion())
        {
            UIManager.Instance.OpenMutexUI(true, EnumUIType.theRegisterUI);
        }
        else
        {
            UIPanelManager.Instance.OpenMessageBox("您的版本过低,无法进行游戏", ConfireHandler,true);
        }
    }

    

    /// <summary>
    /// Each dot-separated part is weighted by a power of 100 counted from the first part, so
    /// "1.2.3" gives 1*1000000 + 2*10000 + 3*100 = 1020300 and "1.2" gives 1020000. Each part must
    /// stay below 100, and a non-numeric part throws.
    /// </summary>
    private int GetVersion(string version)
    {
        string[] s = version.Split(new char[] { '.' });
        int versionInt = 0;
        int versionLength = s.Length;
        for (int i = 0; i < versionLength; i++)
        {
            versionInt += int.Parse(s[i]) * Convert.ToInt32(Mathf.Pow(100, 3 - i));

        }
        return versionInt;
    }

    private bool CheckVersion()
    {
        PlayerModule m_module = ModuleManager.Instance.GetModule<PlayerModule>();
        // Identical strings pass without parsing. Otherwise, with server 1.2.3 (1020300), minimum
        // 1.1 (1010000) and local 1.2 (1020000), the update notice shows and the check still
        // passes, while a local 1.0 (1000000) fails.
        if (m_module.loginInfo.serverInfoList[0].gameVersion.Equals(Game.Instance.version))
        {
            return true;
        }
        int peer = GetVersion(m_module.loginInfo.serverInfoList[0].gameVersion);
        int minpeer = GetVersion(m_module.loginInfo.serverInfoList[0].miniVersion);
        int local = GetVersion(Game.Instance.version);
        if (local < peer && local >= minpeer)
        {
            UIPanelManager.Instance.OpenMessageBox("有新版本,请及时更新\n新版本为:" + m_module.loginInfo.serverInfoList[0].gameVersion, true);
        }
        if (local < minpeer)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Confirming the too-old-version message exits the application.
    /// </summary>
    private void ConfireHandler(ButtonScript obj, object args, object param1, object param2)
    {
        Application.Quit();
    }

    protected void GetServerExceptionNotify(Notification notify)
    {
        if (notify == null || notify.Content == null)
        {
            // Logs on empty content but still shows the notice and schedules the retry.
            Debug.Log("获取服务器列表超时为空。。。");
        }
        UIPanelManager.Instance.OpenMessageBox("网络连接已断开,请检查网络", true);
        // Invoked by name, so renaming ReGetServerList silently stops the retry.
        Invoke("ReGetServerList", 5.0f);
       
    }

    /// <summary>
    /// Sends the same request as Update; its reply goes through GetServerInfo again.
    /// </summary>
    private void ReGetServerList()
    {
        Dictionary<string, object> paramValues = new Dictionary<string, object>();
        Notification notify = new Notification("GetServerInfo", this, null, paramValues);
        Singleton<HttpTranslateManager>.Instance.SendMessage(notify, "http://game.example/game/config", false);
    }
}
