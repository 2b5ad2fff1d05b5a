/*
 * Drives in-game voice through Game.Instance.VoiceEngine: joining and leaving voice rooms,
 * switching mic and speaker, and timing each player's speaking turn. VoiceOperate starts a turn
 * with a ready time and a maximum time. StartSpeak moves it to speaking, and EndSpeak ends it,
 * either when called directly or when TimeCountDown, fed by the one-second game notification,
 * brings LeftTime below 1. Every phase change goes through SetSpeakStatus, which closes an open
 * mic first and keeps the countdown subscribed while the phase is not None. Init reads app info
 * and the account from PlayerModule, so login data must exist before it runs.
 */
using gcloud_voice;
using System;

public class VoiceModule : BaseObject, IUpdate
{
    /// <summary>
    /// The current turn phase. It is written only at the end of SetSpeakStatus and read through
    /// SpeakStatus.
    /// </summary>
    private EnumSpeakStatus _speakstatus;
    /// <summary>
    /// True while TimeCountDown is subscribed to gametimecount_onesecond. Checking it before adding
    /// or removing attaches the handler at most once and avoids removing it twice.
    /// </summary>
    private bool _hasCountDownEvent = false;
    private string recordpath = string.Empty;
    private string downloadpath = string.Empty;
    private string fileId = string.Empty;

    /// <summary>
    /// 语音请求超时时间(ms)
    /// </summary>
    public int Timeout { get; private set; }

    /// <summary>
    /// 房间名称
    /// </summary>
    public string RoomName { get; private set; }

    /// <summary>
    /// 最大发言时间(s)
    /// </summary>
    public int MaxTime { get; private set; }

    /// <summary>
    /// 最小发言时间(s)
    /// </summary>
    public int MinTime { get; private set; }

    /// <summary>
    /// 剩余发言时间(s)
    /// </summary>
    public int LeftTime { get; private set; }

    /// <summary>
    /// Index of the player holding the current turn, or -1 for none. It is compared with
    /// GameModule.GetMineIndex to decide whether this client is the speaker.
    /// </summary>
    public int CurrentIndex { get; private set; }

    /// <summary>
    /// 麦克是否打开
    /// </summary>
    public bool IsMicOpen { get; private set; }

    public float EndTime { get; private set; }


    public EnumSpeakStatus SpeakStatus
    {
        get { return _speakstatus; }
    }

    /// <summary>
    /// UTC deadline of the speaking phase, set in VoiceOperate as now plus MaxTime.
    /// </summary>
    public DateTime EndSpeakTime { get; private set; }

    /// <summary>
    /// UTC end of the ready phase, set in VoiceOperate as now plus MinTime. ReadySpeak counts down
    /// to this.
    /// </summary>
    public DateTime EndSpeakTimePre { get; private set; }

    public EnumUpdateOrder Order
    {
        get { return EnumUpdateOrder.First; }
    }

    /// <summary>
    /// Records that the engine callbacks are attached, so a repeated Init detaches them first
    /// instead of subscribing each handler twice.
    /// </summary>
    private bool isInit;

    public VoiceModule()
    {
        AutoRegisterToModuleManager = true;
        // Used as the timeout argument of JoinTeamRoom and QuitRoom.
        Timeout = 6000;

        // The record and download files are placed under Unity's persistent data folder.
        recordpath = UnityEngine.Application.persistentDataPath + "/recording.dat";
        downloadpath = UnityEngine.Application.persistentDataPath + "/download.dat";
    }

    protected override void OnRelease()
    {

        // Undoes Init and any active countdown. Removing a handler that was never added does
        // nothing for C# events, so this also works after a failed Init.
        isInit = false;
        RoomName = string.Empty;
        if (_hasCountDownEvent)
        {
            Singleton<MessageController>.Instance.RemoveNotification("gametimecount_onesecond", TimeCountDown);
            _hasCountDownEvent = false;
        }
        Game.Instance.VoiceEngine.OnJoinRoomComplete -= onJoinRoomComplete;
        Game.Instance.VoiceEngine.OnQuitRoomComplete -= onQuitRoomComplete;
        Game.Instance.VoiceEngine.OnApplyMessageKeyComplete -= onApplyMessageKeyComplete;
        Game.Instance.VoiceEngine.OnUploadReccordFileComplete -= onUploadReccordFileComplete;
        Game.Instance.VoiceEngine.OnSpeechToText -= onSpeechToText;
        Game.Instance.VoiceEngine.OnDownloadRecordFileComplete -= onDownloadRecordFileComplete;
    }

    public void Init()
    {
        var module = ModuleManager.Instance.GetModule<PlayerModule>();

        // 设置语音 ID 代替 非 OpenId
        GCloudVoiceErr code = GCloudVoiceErr.GCLOUD_VOICE_SUCC;
        // The account ID string is passed as the user identity. A non-success code returns before
        // engine Init and before any callback is attached, leaving isInit unchanged.
        code = (GCloudVoiceErr)Game.Instance.VoiceEngine.SetAppInfo(module.loginInfo.appID, module.loginInfo.appKey, module.Account.AccountId.ToString());
        if (code != GCloudVoiceErr.GCLOUD_VOICE_SUCC)
        {
            GameDebug.Log("语音引擎SetAppInfo失败：" + code);
            return;
        }

        // 初始化引擎操作 SDK
        code = (GCloudVoiceErr)Game.Instance.VoiceEngine.Init();
        if (code != GCloudVoiceErr.GCLOUD_VOICE_SUCC)
        {
            GameDebug.Log("语音引擎Init失败：" + code);
            return;
        }
        if (isInit)
        {
            Game.Instance.VoiceEngine.OnJoinRoomComplete -= onJoinRoomComplete;
            Game.Instance.VoiceEngine.OnQuitRoomComplete -= onQuitRoomComplete;
            Game.Instance.VoiceEngine.OnApplyMessageKeyComplete -= onApplyMessageKeyComplete;
            Game.Instance.VoiceEngine.OnUploadReccordFileComplete -= onUploadReccordFileComplete;
            Game.Instance.VoiceEngine.OnSpeechToText -= onSpeechToText;
            Game.Instance.VoiceEngine.OnDownloadRecordFileComplete -= onDownloadRecordFileComplete;
        }
        Game.Instance.VoiceEngine.OnJoinRoomComplete += onJoinRoomComplete;
        Game.Instance.VoiceEngine.OnQuitRoomComplete += onQuitRoomComplete;
        Game.Instance.VoiceEngine.OnApplyMessageKeyComplete += onApplyMessageKeyComplete;
        Game.Instance.VoiceEngine.OnUploadReccordFileComplete += onUploadReccordFileComplete;
        Game.Instance.VoiceEngine.OnSpeechToText += onSpeechToText;
        Game.Instance.VoiceEngine.OnDownloadRecordFileComplete += onDownloadRecordFileComplete;

        isInit = true;
    }

    /// <summary>
    /// 设置语音模式
    /// </summary>
    /// <param name="mode"></param>
    public void SetMode(GCloudVoiceMode mode)
    {
        GCloudVoiceErr code = GCloudVoiceErr.GCLOUD_VOICE_SUCC;
        // The result code is only logged, so callers are not told about a failed mode change.
        code = (GCloudVoiceErr)Game.Instance.VoiceEngine.SetMode(mode);
        GameDebug.Log(string.Format("SetMode:{0} return code:{1}", mode.ToString(), code.ToString()));
    }

    public void JoinNationalRoom(string roomName, GCloudVoiceRole role)
    {
        GameDebug.Log("加入语音房间：" + roomName);
        // RoomName is stored before the join completes. onJoinRoomComplete later opens the speaker
        // and closes the mic.
        RoomName = roomName;
        Game.Instance.VoiceEngine.JoinTeamRoom(RoomName, Timeout);
    }

    /// <summary>
    /// 离开房间
    /// </summary>
    /// <param name="roomName"></param>
    public void QuitRoom(string roomName)
    {
        GCloudVoiceErr code = GCloudVoiceErr.GCLOUD_VOICE_SUCC;
        code = (GCloudVoiceErr)Game.Instance.VoiceEngine.QuitRoom(roomName, Timeout);
        GameDebug.Log(string.Format("QuitRoom:{0} return code:{1}", roomName, code.ToString()));
        RoomName = string.Empty;
        // Ends any turn: nobody speaks (-1) and the countdown stops.
        SetSpeakStatus(EnumSpeakStatus.None, -1);

    }

    /// <summary>
    /// 开启/关闭麦克风
    /// </summary>
    /// <param name="isOpen"></param>
    public void OperateMic(bool isOpen)
    {
        // IsMicOpen is set from the argument before the engine call, whatever code the engine
        // returns.
        IsMicOpen = isOpen;
        // Uses MaxTime as it is at this moment: with Time.time 100 and MaxTime 60, EndTime is 160.
        EndTime = UnityEngine.Time.time + MaxTime;
        GCloudVoiceErr code = GCloudVoiceErr.GCLOUD_VOICE_SUCC;
        if (isOpen)
        {
            code = (GCloudVoiceErr)Game.Instance.VoiceEngine.OpenMic();
        }
        else
        {
            code = (GCloudVoiceErr)Game.Instance.VoiceEngine.CloseMic();
        }
        GameDebug.Log(string.Format("OperateMic:{0} return code:{1}", isOpen, code.ToString()));
    }

    public void OperateSpeaker(bool isOpen)
    {
        GameDebug.Log("操作扬声器：" + isOpen);
        GCloudVoiceErr code = GCloudVoiceErr.GCLOUD_VOICE_SUCC;
        if (isOpen)
        {
            code = (GCloudVoiceErr)Game.Instance.VoiceEngine.OpenSpeaker();
        }
        else
        {
            code = (GCloudVoiceErr)Game.Instance.VoiceEngine.CloseSpeaker();
        }
        GameDebug.Log(string.Format("OperateSpeaker:{0} return code:{1}", isOpen, code.ToString()));
    }
    /// <summary>
    /// 开始说话
    /// </summary>
    /// <param name="currentIndex">正在发言的玩家ID</param>
    /// <param name="time">准备发言的时间</param>
    /// <param name="maxTime">玩家最大发言时间</param>
    public void VoiceOperate(int currentIndex, int time, int maxTime)
    {
        var module = ModuleManager.Instance.GetModule<GameModule>();

        EnumSpeakStatus status = EnumSpeakStatus.None;
        // An index of -1 means nobody speaks: the status is None, and an open mic is closed with
        // the speaker reopened. Any other index starts the ReadySpeak phase.
        if (currentIndex == -1)
        {
            status = EnumSpeakStatus.None;
            if (IsMicOpen)
            {
                OperateMic(false);
                OperateSpeaker(true);
            }
        }
        else
        {
            //开始说话
            status = EnumSpeakStatus.ReadySpeak;
        }
        MaxTime = maxTime;
        MinTime = time;

        // After a relogin, this one-off flag sets the turn length to the ready time; for example,
        // time 20 and maxTime 60 give MaxTime 20. The flag is then cleared so the next turn uses
        // maxTime again.
        if (module.TempisReLogin)
        {
            MaxTime = time;
            module.TempisReLogin = false;
        }
        // Both deadlines are measured from this moment. With time 10 and maxTime 60, the ready
        // phase ends at now+10 and speech ends at now+60, so calling StartSpeak ten seconds later
        // leaves about 50.
        EndSpeakTime = DateTime.UtcNow.AddSeconds(MaxTime);
        EndSpeakTimePre = DateTime.UtcNow.AddSeconds(MinTime);
        // For ReadySpeak, LeftTime is computed from EndSpeakTimePre and truncated to int, so a
        // 10-second ready time can start at 9.
        SetSpeakStatus(status, currentIndex);
        // Audio clip 32002 plays only on this client's own turn; StartSpeak and EndSpeak stop it.
        if (IsMineSpeak())
        {
            AudioManager.Instance.PlayGameAudio(32002, false);
        }
        // Listeners receive the remaining seconds, the new status and the turn holder, in that
        // order.
        Singleton<MessageController>.Instance.SendNotification("room_speaking_time", this, LeftTime);
        Singleton<MessageController>.Instance.SendNotification("mic_begin_speak", this, SpeakStatus);
        Singleton<MessageController>.Instance.SendNotification("mic_current_speak", this, currentIndex);
    }

    private void SetSpeakStatus(EnumSpeakStatus status, int current)
    {
        // Assigned first so that IsMineSpeak and the countdown see the new holder.
        CurrentIndex = current;
        // If the mic is open, it is closed and the speaker opened before any phase change.
        // StartSpeak reopens the mic afterwards for the local speaker.
        if (IsMicOpen)
        {
            OperateMic(false);
            OperateSpeaker(true);
        }

        if (status == EnumSpeakStatus.None)
        {
            if (_hasCountDownEvent)
            {
                Singleton<MessageController>.Instance.RemoveNotification("gametimecount_onesecond", TimeCountDown);
                _hasCountDownEvent = false;
            }
        }
        else
        {
            // Waiting leaves LeftTime unchanged; only ReadySpeak and Speaking recompute it from
            // their deadlines.
            if (status == EnumSpeakStatus.ReadySpeak)
            {
                LeftTime = (int)(EndSpeakTimePre - DateTime.UtcNow).TotalSeconds;
            }
            else if (status == EnumSpeakStatus.Speaking)
            {
                LeftTime = (int)(EndSpeakTime - DateTime.UtcNow).TotalSeconds;
            }
            if (!_hasCountDownEvent)
            {
                Singleton<MessageController>.Instance.AddNotification("gametimecount_onesecond", TimeCountDown);
                _hasCountDownEvent = true;
            }
        }
        // Stored last, so inside this method SpeakStatus still reports the previous phase.
        _speakstatus = status;
    }

    public void StartSpeak(int currentIndex)
    {
        // Keeps the existing CurrentIndex. Because the speech deadline was fixed in VoiceOperate,
        // LeftTime here is whatever remains of MaxTime since then.
        SetSpeakStatus(EnumSpeakStatus.Speaking, CurrentIndex);
        if (IsMineSpeak())
        {
            // On the local player's turn: mic on, speaker off, and the ready prompt clip stopped.
            OperateMic(true);
            OperateSpeaker(false);
            AudioManager.Instance.StopGameAudio(32002);
        }
        Singleton<MessageController>.Instance.SendNotification("room_speaking_time", this, LeftTime);
        Singleton<MessageController>.Instance.SendNotification("mic_begin_speak", this, SpeakStatus);
    }

    public void EndSpeak(int currentIndex)
    {
        if (IsMineSpeak())
        {
            OperateMic(false);
            OperateSpeaker(true);
            AudioManager.Instance.StopGameAudio(32005);
            AudioManager.Instance.StopGameAudio(32002);
        }
        var module = ModuleManager.Instance.GetModule<GameModule>();
        // When MicOrderList holds exactly one entry, the phase becomes None and the countdown is
        // removed. Otherwise Waiting keeps the countdown subscribed with LeftTime unchanged.
        if (module.MicOrderList.Count == 1)
        {
            SetSpeakStatus(EnumSpeakStatus.None, CurrentIndex);
        }
        else
        {
            SetSpeakStatus(EnumSpeakStatus.Waiting, CurrentIndex);
        }
        Singleton<MessageController>.Instance.SendNotification("room_speaking_time", this, LeftTime);
        Singleton<MessageController>.Instance.SendNotification("mic_begin_speak", this, SpeakStatus);
    }

    private void TimeCountDown(Notification notify)
    {
        // Runs once per gametimecount_onesecond notification while subscribed, and does nothing
        // when there is no turn holder.
        if (CurrentIndex != -1)
        {
            LeftTime--;
            // Dropping below 1 ends the turn in either phase, so an expired ready phase also goes
            // through EndSpeak rather than StartSpeak.
            if (LeftTime < 1)
            {
                EndSpeak(CurrentIndex);
            }
            else
            {
                // The warning clip plays once, on the tick where the local player's speaking time
                // drops to exactly 5, for example from 6 to 5.
                if (SpeakStatus == EnumSpeakStatus.Speaking&&LeftTime==5&&IsMineSpeak())
                {
                    AudioManager.Instance.PlayGameAudio(32005, false);
                }
                Singleton<MessageController>.Instance.SendNotification("room_speaking_time", this, LeftTime);
            }
        }
    }

    /// <summary>
    /// True only when a turn holder exists and it matches this client's index from GameModule.
    /// </summary>
    public bool IsMineSpeak()
    {
        if (CurrentIndex == -1)
        {
            return false;
        }
        var gameModule = ModuleManager.Instance.GetModule<GameModule>();

        var myIndex = gameModule.GetMineIndex();
        if (CurrentIndex != myIndex)
        {
            return false;
        }
        return true;
    }

    #region 回调

    /// <summary>
    /// 加入房间
    /// </summary>
    /// <param name="code"></param>
    /// <param name="roomName"></param>
    /// <param name="memberID"></param>
    private void onJoinRoomComplete(IGCloudVoice.GCloudVoiceCompleteCode code, string roomName, int memberID)
    {
        GameDebug.Log("加入房间回调 code:" + code + " roomName:" + roomName + " memberID:" + memberID);
        // New room members start out listening, with the mic closed.
        OperateSpeaker(true);
        OperateMic(false);
    }

    /// <summary>
    /// 离开房间 回调
    /// </summary>
    /// <param name="code"></param>
    /// <param name="roomName"></param>
    /// <param name="memberID"></param>
    private void onQuitRoomComplete(IGCloudVoice.GCloudVoiceCompleteCode code, string roomName, int memberID)
    {
        // Leaving a room turns off both the speaker and the mic.
        OperateSpeaker(false);
        OperateMic(false);
        GameDebug.Log("离开房间回调 code:" + code + " roomName:" + roomName + " memberID:" + memberID);
    }

    /// <summary>
    /// 下载录音完毕回调
    /// </summary>
    /// <param name="code"></param>
    /// <param name="filepath"></param>
    /// <param name="fileid"></param>
    private void onDownloadRecordFileComplete(IGCloudVoice.GCloudVoiceCompleteCode code, string filepath, string fileid)
    {
        // The download, speech-to-text, upload and message key callbacks only log their results.
        GameDebug.Log("下载录音完毕回调 code:" + code + " filepath:" + filepath + " fileid:" + fileid);
    }

    /// <summary>
    /// 翻译成功回调
    /// </summary>
    /// <param name="code"></param>
    /// <param name="fileID"></param>
    /// <param name="result"></param>
    private void onSpeechToText(IGCloudVoice.GCloudVoiceCompleteCode code, string fileID, string result)
    {
        GameDebug.Log("翻译成功回调 code:" + code + " fileID:" + fileID + " result:" + result);
    }

    /// <summary>
    /// 上传文件回调
    /// </summary>
    /// <param name="code"></param>
    /// <param name="filepath"></param>
    /// <param name="fileid"></param>
    private void onUploadReccordFileComplete(IGCloudVoice.GCloudVoiceCompleteCode code, string filepath, string fileid)
    {
        GameDebug.Log("上传文件回调 code:" + code + " filepath:" + filepath + " fileid:" + fileid);
    }

    /// <summary>
    /// 请求授权成功 回调
    /// </summary>
    /// <param name="code"></param>
    private void onApplyMessageKeyComplete(IGCloudVoice.GCloudVoiceCompleteCode code)
    {
        GameDebug.Log("onApplyMessageKeyComplete" + " code:" + code);
    }
    #endregion

    /// <summary>
    /// The per-frame hooks do no work; all timing here comes from the one-second notification.
    /// </summary>
    public void OnUpdate(float ElapsedSeconds)
    {

    }

    public void OnFixedUpdate(float ElapsedSeconds)
    {
    }

    public void OnLateUpdate(float ElapsedSeconds)
    {
    }
}
