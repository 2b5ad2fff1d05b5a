/*
 * Persistent MonoBehaviour entry point. Awake stores the first instance as Instance and runs
 * OnLoad once, which loads config data, audio settings and modules, sets the state to Ready and
 * starts the login scene. Each Update polls the translate manager and the voice engine, then, only
 * while Ready, calls OnUpdate on every registered IUpdate in Order sequence. A repeating
 * one-second timer broadcasts a time-count message, and an optional heartbeat sends the role ID
 * and opens disconnect boxes. Quitting releases prototype data, saves prefs, collects resources
 * and ends the process.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using gcloud_voice;


public class Game : MonoBehaviour, IGame
{
    #region 

    private static Game gameInstance;

    private EnumObjectState state = EnumObjectState.Initial;

    /// <summary>
    /// Re-sorted by Order on each insert; RegisterUpdateObject turns away duplicates.
    /// </summary>
    private List<IUpdate> lstUpdateObjects = new List<IUpdate>();

    private IUpdate element;

    [HideInInspector]
    public bool isOpenQuitUI = true;

    public UICamera mainUICamera;

    public UICamera uiCameraUpBlur;

    [Header("是否输出Debug信息")]
    public bool isPrintDebugInfo = true;

    public bool isTest = false;

    public string version;

    #endregion

    public static Game Instance
    {
        get { return gameInstance; }
    }

    private int targetFrameRate = 30;

    [HideInInspector]
    public int heartbeatCount = 0;

    public int disconnectMessageBoxNum = 0;

    [HideInInspector]
    private Texture2D blackScreenTex;
    public Texture2D BlackScreenTex
    {
        // Created on first access when OnLoad has not built it yet.
        get
        {
            if (blackScreenTex == null)
                InitBlackScreenTexture();
            return blackScreenTex;
        }
    }

    private IGCloudVoice _voiceEngine;
    public IGCloudVoice VoiceEngine
    {
        get { return _voiceEngine; }
    }

    private void Awake()
    {
        // Only the first Game to wake is stored and loaded; any later instance still sets the
        // frame rate, starts the timer and survives scene loads.
        if (gameInstance == null)
        {
            gameInstance = this;
            OnLoad();
        }
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        Application.targetFrameRate = targetFrameRate;
        GameDebug.Log("Application.targetFrameRate = " + Application.targetFrameRate);

        // GameTimerCount fires at once and then every second; CancelInvoke in OnDestroy stops it
        // along with any heartbeat.
        InvokeRepeating("GameTimerCount", 0, 1);
        DontDestroyOnLoad(this);
        _voiceEngine = GCloudVoice.GetEngine();

    }

    void Update()
    {
        // Escape going down opens the quit confirmation in any state; the key-up check below opens
        // the quit UI only while Ready and isOpenQuitUI is set.
        GotKeyDownBackExitGame();

        Singleton<HttpTranslateManager>.Instance.OnUpdate(Time.deltaTime);
        if (_voiceEngine != null)
        {
            _voiceEngine.Poll();
        }

        // Translation and voice polling run in every state, but registered objects update only
        // once the state is Ready.
        if (this.state != EnumObjectState.Ready)
            return;
        for (int i = 0; i < lstUpdateObjects.Count; i++)
        {
            element = lstUpdateObjects[i];
            element.OnUpdate(Time.deltaTime);
        }
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (isOpenQuitUI)
                UIManager.Instance.OpenMutexUI(false, EnumUIType.theGameQuitUI);
        }
    }
    private void GotKeyDownBackExitGame()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            ExitGame();
    }
    public void ExitGame()
    {
        // Confirming runs GameQuit; no cancel callback is passed.
        UIPanelManager.Instance.OpenDoubleMessageBox("是否退出游戏"
            , (a, b, c, d) =>
            {
                GameQuit();
            }, null, null);

    }
    void OnDestroy()
    {
        CancelInvoke();
        OnRelease();
    }
    void OnApplicationPause(bool pause)
    {

        // The voice engine pauses when the app goes to the background and resumes when it returns.
        if (pause)
        {
            //后台
            if (_voiceEngine != null)
            {
                _voiceEngine.Pause();
            }
        }
        else
        {
            if (_voiceEngine != null)
                _voiceEngine.Resume();
        }
    }

    public void Run()
    {
        // Sets Loading through the property and reruns OnLoad, which sets Ready at its end.
        this.State = EnumObjectState.Loading;
        this.OnLoad();
    }

    public void Exit()
    {
        this.State = EnumObjectState.Disabled;
        this.OnRelease();
    }

    public void RegisterUpdateObject(IUpdate UpdateObject)
    {
        if (!lstUpdateObjects.Contains(UpdateObject))
        {
            lstUpdateObjects.Add(UpdateObject);
            // Sorted by the integer Order, ascending. Example: objects with Order values 2, 0 and
            // 1 update in the order 0, 1, 2.
            lstUpdateObjects.Sort((x, y) => { return (int)x.Order - (int)y.Order; });
        }
    }

    public void UnRegisterUpdateObject(IUpdate UpdateObject)
    {
        if (lstUpdateObjects.Contains(UpdateObject))
            lstUpdateObjects.Remove(UpdateObject);
    }

    public EnumObjectState State
    {
        get { return state; }
        set { state = value; }
    }

    protected virtual void OnLoad()
    {
        //非模块数据的初始化放这里
        //数据配置
        PrototypeManager.Instance.LoadConfigData(0, 0);   //游戏开始，初始化策划配置表数据
        PrototypeManager.Instance.Load();   //游戏开始，读取策划配置表的数据
        //声音 默认配置
        AudioManager.Instance.Load();
        AudioManager.Instance.SetAllAudioSourceVolume();

        AudioManager.Instance.SetBackgroundAudioSourceVolume(Singleton<SettingManager>.Instance.GetFloatValue(EnumSettingType.Music, 1));
        AudioManager.Instance.SetEffectAudioSourceVolume(Singleton<SettingManager>.Instance.GetFloatValue(EnumSettingType.Sound, 1));

        RegisterAllModules();   // 在玩家模块中 读取玩家每日情报                     

        //翻译 
        Singleton<HttpTranslateManager>.Instance.OnInit();

        NoticeManager.Instance.SendGetNotice();

        //场景初始化
        SceneLogicManager.Instance.RegisterBaseScene();
        // Ready is set before the login scene starts loading, so registered objects begin updating
        // from the next Update.
        state = EnumObjectState.Ready;  //游戏状态

        InitBlackScreenTexture();

        StartCoroutine(SceneLogicManager.Instance.AsyncLoadScene((int)EnumSceneID.LoginScene, null));

        UIManager.Instance.OpenMutexUI(true, EnumUIType.theResourceUpdataUI);

        GameDebug.Log("数据保存路径 = " + FileTools.GetSaveDataPath());
    }

    public void InitBlackScreenTexture()
    {
        if (blackScreenTex != null)
            return;

        // Alpha8 stores only alpha, so the black pixel is kept as a single fully opaque texel.
        blackScreenTex = new Texture2D(1, 1, TextureFormat.Alpha8, false);
        Color[] pix = new Color[1];
        pix[0] = (Color.black);
        blackScreenTex.SetPixels(pix);
        blackScreenTex.Apply();
    }

    protected virtual void OnRelease()
    {

    }

    //当前模块管理器中所有都加载一遍
    public void RegisterAllModules()
    {
        LoadModulesData(typeof(PlayerModule));

        LoadModulesData(typeof(GameModule));
        LoadModulesData(typeof(VoiceModule));
        LoadModulesData(typeof(ChatModule));
        LoadModulesData(typeof(FriendModule));
        LoadModulesData(typeof(RoleDetailModule));

        LoadModulesData(typeof(GameRecordModule));
        //房间
        LoadModulesData(typeof(RoomModule));
        //交互表情
		LoadModulesData(typeof(InteractActionModule));
        //邮件
		LoadModulesData(typeof(EmailModule));
        //弹幕
        LoadModulesData(typeof(BulletScreenModule));
        //商城
        LoadModulesData(typeof(ShopModule));
    }

    protected void LoadModulesData(Type type)
    {
        // Each call builds a fresh instance by reflection, so the type needs a public
        // parameterless constructor; a type that is not a BaseObject leaves module null and Load
        // throws.
        BaseObject module = Activator.CreateInstance(type) as BaseObject;
        module.Load();
    }

    void GameTimerCount()
    {
        Singleton<MessageController>.Instance.SendNotification(EnumMsgKey.GameTimeCount_OneSecond, this);
    }

    public void GotGameQuitData()
    {
        Exit();
    }

    /// <summary>
    /// 资源回收
    /// </summary>
    public void ResourcesCollection()
    {
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    //退出游戏
    public void GameQuit()
    {
        //在关闭应用程序前GotGameQuitData()函数会被调用
        GotGameQuitData();

        // Exit has already set Disabled, so Update stops driving objects. Prototype data is
        // released and prefs are saved before quitting, and the current process is killed after
        // Application.Quit.
        PrototypeManager.Instance.Release();
        PlayerPrefs.Save();
        ResourcesCollection();
        Application.Quit();
        KillProcess("Unity");
    }

    //杀死进程
    void KillProcess(string processName)
    {
        //获取当前进程
        System.Diagnostics.Process myproc = System.Diagnostics.Process.GetCurrentProcess();
        if (myproc != null)
        {
            myproc.Kill();
        }
    }

    //是否是退出游戏
    public void Logout(bool needRelogin = false)
    {
        //在游戏主城中做操作
        if (state != EnumObjectState.Ready)
            return;

        // Runs only while Ready: notifications and modules are dropped, resources collected, and
        // the same module list as at startup is loaded again.
        Singleton<MessageController>.Instance.RemoveAllNotification();
        ModuleManager.Instance.UnRegisterAllModule();
        ResourcesCollection();
        RegisterAllModules();
    }

    bool isHeartbeat;
    public void StartHeartbeat()
    {
        PlayerModule player = ModuleManager.Instance.GetModule<PlayerModule>();
        // The flag stops a second repeating invoke from stacking. The interval comes from the
        // player module's login info, in seconds as InvokeRepeating expects.
        if (!isHeartbeat)
        {
            isHeartbeat = true;

            InvokeRepeating("Heartbeat", 0, player.loginInfo.heartBeat);
        }
    }
    public void StopHeartbeat()
    {
        if (isHeartbeat)
        {
            isHeartbeat = false;

            CancelInvoke("Heartbeat");
        }
    }
    private void Heartbeat()
    {

        heartbeatCount++;
        // Every third send, at counts 3, 6 and 9, a disconnect box opens and is counted. Past 8
        // boxes, a box that quits on confirm is opened instead.
        if (heartbeatCount % 3 == 0)
        {
            if (disconnectMessageBoxNum > 8)
            {
                UIPanelManager.Instance.OpenMessageBox("重试测试过多,请返回检查网络", ConfireHandler, true);
            }
            else
            {
                UIPanelManager.Instance.OpenMessageBox("网络连接已断开,请检查网络", true);
            }
            disconnectMessageBoxNum++;
        }

        // The heartbeat message goes out on every tick, including ticks that open a box.
        JSONObject json = new JSONObject();
        json.AddField("roleID", PlayerModule.Instance.Role.RoleID);
        Singleton<GameNet>.Instance.Send(MessageID.Heartbeat, json, false);
    }
    private void ConfireHandler(ButtonScript obj, object args, object param1, object param2)
    {
        // Quit callback for the too-many-retries box, run when the user confirms it.
        Application.Quit();
    }
}
