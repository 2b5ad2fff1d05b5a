using System;
using System.Collections.Generic;
using System.Linq;
using SocketIO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class FrameworkTests
{
    /// <summary>
    /// Logs every lifecycle hook together with the State at the moment it ran, so the first test
    /// can check both the order and the state.
    /// </summary>
    class OrderUI : BaseUI
    {
        public List<string> log = new List<string>();
        public override EnumUIType GetUIType() { return EnumUIType.theInCopUI; }
        protected override void OnLoad() { log.Add("OnLoad " + State); }
        /// <summary>
        /// Reads the first argument passed to SetUIWhenOpening; the test passes 7.
        /// </summary>
        protected override void SetUI(params object[] uiParams) { log.Add("SetUI " + uiParams[0]); }
        protected override void OnLoadData() { log.Add("OnLoadData"); }
        protected override void OnUpdate(float deltaTime) { log.Add("OnUpdate " + State); }
        protected override void OnRelease() { log.Add("OnRelease " + State); }
    }

    /// <summary>
    /// Exposes the protected LoadModulesData so that one module type can be loaded directly.
    /// </summary>
    class ModuleGame : Game
    {
        public void Load(Type type) { LoadModulesData(type); }
    }

    /// <summary>
    /// Completes only when the test chooses to: inside OnExecute when finishOnExecute is set,
    /// otherwise through Done or UpdateDone.
    /// </summary>
    class StepAction : SpriteAction
    {
        public bool finishOnExecute;
        protected override void OnExecute() { if (finishOnExecute) Finish(); }
        public void Done() { Finish(); }
        public void UpdateDone() { UpdateComplete(false); }
    }

    /// <summary>
    /// Records in OnStart whether the animator field was already set; the test adds the Animator
    /// before this component.
    /// </summary>
    class StartedAnimal : AnimalBase
    {
        public bool started;
        protected override void OnStart() { started = animator != null; }
    }

    [Fact]
    public void BaseUI_runs_OnLoad_SetUI_OnLoadData_then_updates_while_Ready_and_closes_before_release()
    {
        PlayerLoop.Reset();
        OrderUI ui = new GameObject("ui").AddComponent<OrderUI>();
        ui.SetUIWhenOpening(7);
        // OnLoad and SetUI run inside SetUIWhenOpening, with State still Loading. OnLoadData waits
        // for the frames that follow.
        Assert.Equal(new[] { "OnLoad Loading", "SetUI 7" }, ui.log);

        PlayerLoop.Frame(0.1f);
        PlayerLoop.Frame(0.1f);
        // After two frames the data is loaded, State is Ready and OnUpdate has run. Only the first
        // four entries are compared, because later frames may append more updates.
        Assert.Equal(new[] { "OnLoad Loading", "SetUI 7", "OnLoadData", "OnUpdate Ready" }, ui.log.GetRange(0, 4));

        List<EnumObjectState> states = new List<EnumObjectState>();
        ui.StateChanged += (sender, newState, oldState) => states.Add(newState);
        // Release passes through Closing, the only state change the handler sees, before the
        // component is destroyed. The destroyed component then compares equal to null.
        ui.Release();
        PlayerLoop.Frame(0.1f);
        Assert.Equal("OnRelease Closing", ui.log[ui.log.Count - 1]);
        Assert.Equal(new[] { EnumObjectState.Closing }, states);
        Assert.True(ui == null);
    }

    [Fact]
    public void A_module_loaded_as_Game_loads_it_is_reachable_until_unregistered()
    {
        PlayerLoop.Reset();
        // Unregisters first, so that a module left behind by an earlier test cannot make GetModule
        // pass.
        ModuleManager.Instance.UnRegisterAllModule();
        GameObject go = new GameObject("Game");
        go.SetActive(false);
        go.AddComponent<ModuleGame>().Load(typeof(GameModule));

        Assert.NotNull(ModuleManager.Instance.GetModule<GameModule>());
        // Release must not call back into UnRegisterModule.
        ModuleManager.Instance.UnRegisterAllModule();
        Assert.Null(ModuleManager.Instance.GetModule<GameModule>());
    }

    [Fact]
    public void A_notification_reaches_its_listeners_until_removed()
    {
        PlayerLoop.Reset();
        List<Notification> got = new List<Notification>();
        ControllerHandler handler = n => got.Add(n);
        MessageController controller = Singleton<MessageController>.Instance;
        controller.AddNotification("framework_test", handler);
        controller.SendNotification("framework_test", this);
        // The first send has no content, so its Content is null. In this send "c" is the content
        // and 3, 4 are the parameters, so GetParam<int>(1) gives 4.
        controller.SendNotification("framework_test", this, "c", 3, 4);
        controller.RemoveNotification("framework_test", handler);
        // Sent after removal, so the listener's count stays at two.
        controller.SendNotification("framework_test", this);

        Assert.Equal(2, got.Count);
        Assert.Same(this, got[0].Sender);
        Assert.Null(got[0].Content);
        Assert.Equal(4, got[1].GetParam<int>(1));
    }

    /// <summary>
    /// OnPress carries the pressed flag: true maps to TouchDown and false to TouchUp. The click
    /// messages carry no argument.
    /// </summary>
    [Theory]
    [InlineData("OnClick", null, EnumButtonEvent.OnClick)]
    [InlineData("OnDoubleClick", null, EnumButtonEvent.OnDoubleClick)]
    [InlineData("OnPress", true, EnumButtonEvent.TouchDown)]
    [InlineData("OnPress", false, EnumButtonEvent.TouchUp)]
    public void An_NGUI_message_reaches_the_button_handler_with_its_parameters(string message, object arg, EnumButtonEvent buttonEvent)
    {
        PlayerLoop.Reset();
        GameObject button = new GameObject("Btn");
        object[] got = null;
        UIExtraManager.SetButtonEventHandler(button, buttonEvent, (obj, args, p1, p2) => got = new object[] { obj, p1, p2 }, "p1", 2);
        UICamera.Notify(button, message, arg);

        // The handler receives the ButtonScript found on the button, then the two values given
        // when it was registered.
        Assert.Equal(new object[] { button.GetComponent<ButtonScript>(), "p1", 2 }, got);
    }

    [Fact]
    public void GameBegin_builds_a_role_sprite_per_battle_player_and_opens_the_room()
    {
        PlayerLoop.Reset();
        GameObject gameObject = new GameObject("Game");
        // Kept inactive until both UI cameras are assigned, so Game's start-up on activation finds
        // them set.
        gameObject.SetActive(false);
        Game game = gameObject.AddComponent<Game>();
        game.mainUICamera = new GameObject("UI Root").AddComponent<UICamera>();
        game.uiCameraUpBlur = new GameObject("UI Root Blur").AddComponent<UICamera>();
        gameObject.SetActive(true);
        PlayerLoop.Frame(0.1f);

        // The main scene's content: its SceneRender, kept through the scene load.
        SceneRender render = new GameObject("SceneRender").AddComponent<SceneRender>();
        render.playerPositionGroupPoint = new GameObject("players");
        render.mainSceneGroup = new SceneGroup { focusCamera = new GameObject("main").AddComponent<Camera>() };
        render.loginSceneGroup = new SceneGroup { focusCamera = new GameObject("login").AddComponent<Camera>() };
        UnityEngine.Object.DontDestroyOnLoad(render.gameObject);
        SceneLogicManager.Instance.ChangeScene((int)EnumSceneID.MainScene, false);
        // Two frames let the scene change finish before the game-begin message arrives.
        PlayerLoop.Frame(0.1f);
        PlayerLoop.Frame(0.1f);

        // Sets the local player to role 11, which also sits at index 1 in the room below.
        PlayerModule.Instance.UpdateRoleInfo(new JSONObject("{\"roleBase\":{\"roleID\":11,\"figure\":1100000,\"name\":\"a\"}}"));
        // The doubled braces are literal JSON braces. {0} is the seat index and {1} the role id,
        // so format(role, 2, 12) gives a player p2 with role 12.
        string role = "{{\"index\":{0},\"roleBase\":{{\"roleID\":{1},\"figure\":1100000,\"name\":\"p{0}\"}}}}";
        JSONObject data = new JSONObject("{\"identity\":1,\"roomID\":5,\"roomRoles\":["
            + string.Format(role, 1, 11) + "," + string.Format(role, 2, 12) + "]}");
        Factory_CreateMessage.Instance.CreateNetMessage(MessageID.GameBegin).HandleMessage(new SocketIOEvent("msg", data));
        PlayerLoop.Frame(0.1f);

        KillerScene scene = SceneLogicManager.Instance.CurrentScene as KillerScene;
        Assert.Equal(11, (scene.GetSpriteByIndex(1) as RoleSprite).BattlePlayerData.RoleID);
        Assert.Equal(12, (scene.GetSpriteByIndex(2) as RoleSprite).BattlePlayerData.RoleID);
        // Only two roles were sent, so index 3 has no sprite.
        Assert.Null(scene.GetSpriteByIndex(3));
        PlayerLoop.Frame(0.1f);
        Assert.NotNull(UIManager.Instance.GetUI<RoomUI>(EnumUIType.theRoomUI));
        scene.GameOver();
        // GameOver removes the role sprites, so index 1 is empty afterwards.
        Assert.Null(scene.GetSpriteByIndex(1));
    }

    [Fact]
    public void Sprite_and_process_actions_keep_their_queue_state_through_clear_remove_and_a_synchronous_finish()
    {
        PlayerLoop.Reset();
        BaseSprite sprite = new BaseSprite();
        sprite.Load();
        List<object> done = new List<object>();
        sprite.SpriteNotify += (s, type, content) => { if (type == EnumSpriteNotifyType.ActionComplate) done.Add(content); };
        StepAction running = new StepAction(), queued = new StepAction();
        sprite.AddAction(running);
        sprite.AddAction(queued);
        // The first OnUpdate starts the running action. ClearAction(false) then cancels the queued
        // one but leaves the running one in Start.
        sprite.OnUpdate(0.1f);
        sprite.ClearAction(false);
        Assert.Equal(EnumActionState.Start, running.State);
        Assert.Equal(EnumActionState.Canceled, queued.State);
        running.Done();
        // Finishing the running action after the clear still reports ActionComplate once, with
        // that action as the content.
        Assert.Equal(new object[] { running }, done);

        StepAction sync = new StepAction { finishOnExecute = true };
        // An action that finishes inside its own Execute must still end Completed.
        sync.Execute();
        Assert.Equal(EnumActionState.Completed, sync.State);

        Process process = new Process();
        bool updated = false;
        process.ProcessUpateComplete += p => updated = true;
        StepAction first = new StepAction(), removed = new StepAction();
        process.Add(first, removed);
        process.Remove(removed);
        process.Start();
        // With removed taken out before Start, first's update completion alone is enough to raise
        // ProcessUpateComplete.
        first.UpdateDone();
        Assert.True(updated);
    }

    [Fact]
    public void Legacy_animation_sprite_reports_no_animator_play_and_a_play_once_clip_completes_once()
    {
        PlayerLoop.Reset();
        GameObject model = new GameObject("model");
        model.AddComponent<Animation>()["Die"].wrapMode = WrapMode.Once;
        BaseSprite sprite = new BaseSprite();
        sprite.gameObject = model;
        // The model has no Animator, so the sprite goes through the legacy Animation path.
        Assert.False(sprite.IsPlayAnimator());

        int completed = 0;
        sprite.SpriteNotify += (s, type, content) => { if (type == EnumSpriteNotifyType.AnimationComplate) completed++; };
        sprite.animationControl.Play("Die");
        // Four frames of 0.1 s each: a Once clip must report one completion, not one per frame
        // after it ends.
        for (int i = 0; i < 4; i++)
            PlayerLoop.Frame(0.1f);
        Assert.Equal(1, completed);

        // The animator calls each state behaviour's three-argument entry; the dance state clears
        // ActionID only on exit.
        Animator animator = new GameObject("dancer").AddComponent<Animator>();
        animator.SetInteger("ActionID", 3);
        new AnimatorDance().OnStateEnter(animator, new AnimatorStateInfo(), 0);
        // Reads the Animator's private parameter table by reflection. Entering the dance state
        // must leave ActionID at 3.
        var parameters = (Dictionary<string, object>)typeof(Animator).GetField("m_Parameters", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(animator);
        Assert.Equal(3, parameters["ActionID"]);
    }

    [Fact]
    public void An_animal_runs_its_OnStart_and_a_held_pinch_zooms_the_camera_once()
    {
        PlayerLoop.Reset();
        GameObject animal = new GameObject("rabbit");
        animal.AddComponent<Animator>();
        StartedAnimal started = animal.AddComponent<StartedAnimal>();
        // A single frame is enough for OnStart to run.
        PlayerLoop.Frame(0.1f);
        Assert.True(started.started);

        GameObject cameraObject = new GameObject("camera");
        CameraControl control = cameraObject.AddComponent<CameraControl>();
        control.zoomForward = new GameObject("forward").transform;
        control.zoomForward.position = new Vector3(0, 0, 100);
        control.Init();
        // FingerGestures sends OnPinch only while the fingers move; they are then held still.
        cameraObject.SendMessage("OnPinch", new PinchGesture { Delta = 96 });
        for (int i = 0; i < 3; i++)
            PlayerLoop.Frame(0.1f);
        // The third argument is a count of decimal places. Three still frames must leave z at
        // -12.7, so the single OnPinch was applied once and not repeated each frame.
        Assert.Equal(-12.7f, cameraObject.transform.position.z, 3);
    }

    [Fact]
    public void GridView_moves_back_to_a_row_above_999_from_the_end_of_a_long_list()
    {
        PlayerLoop.Reset();
        GameObject view = new GameObject("View");
        // NGUI's clip region is centre x, centre y, width and height. A 1000-high view with
        // 100-high cells shows about ten rows.
        view.AddComponent<UIPanel>().baseClipRegion = new Vector4(0, -450, 600, 1000);
        GameObject rows = new GameObject("Grid");
        rows.transform.parent = view.transform;
        GridView grid = rows.AddComponent<GridView>();
        grid.maxPerLine = 1;
        grid.cellHeight = 100;
        // 1100 null entries, because only the count is used: numOfRows returns data.Count.
        List<object> data = new List<object>(new object[1100]);
        grid.numOfRows = g => data.Count;
        grid.itemForRowAtIndexPath = (g, i) => NGUITools.AddChild(rows, null).AddComponent<ListItemBase>();
        grid.StartCoroutine(grid.InitViewList(data, UIScrollView.Movement.Vertical));
        for (int i = 0; i < 5; i++)
            PlayerLoop.Frame(0.02f);

        // Gives the smallest ItemIndex among the active rows, which is the top row in view.
        Func<int> first = () => grid.itemList.Where(item => item.gameObject.activeInHierarchy).Min(item => item.ItemIndex);
        grid.MoveToIndex(1090);
        // Near the end of the 1100 rows, the top row must have an index above 999.
        Assert.True(first() > 999);
        grid.MoveToIndex(1010);
        Assert.Equal(1005, first());
    }

    [Fact]
    public void Background_music_stopped_plays_again_when_asked_for_again()
    {
        // Released before Boot, so this test gets the AudioManager that Boot sets up.
        AudioManager.Release();
        StandInServer.Boot();
        AudioSource music = Game.Instance.GetComponent<AudioSource>();
        AudioManager.Instance.PlayGameAudio(34002);
        Assert.True(music.isPlaying);
        // Stops the music, then asks for the same id again. The second play must start it once
        // more.
        AudioManager.Instance.StopGameAudio(34002);
        AudioManager.Instance.PlayGameAudio(34002);
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void A_particle_effect_shown_after_a_scene_change_sits_in_its_container_and_calls_back()
    {
        PlayerLoop.Reset();
        ParticleManager particles = ParticleManager.Instance;
        SceneManager.LoadSceneAsync("next");
        // Two frames let the asynchronous scene load finish before the effect is shown.
        PlayerLoop.Frame(0.1f);
        PlayerLoop.Frame(0.1f);

        List<string> finished = new List<string>();
        particles.ShowParticle("Effects/death", Vector3.zero, 0, item => finished.Add(item.name));
        // The effect must sit under the ParticleManager object, named "0".
        Assert.NotNull(GameObject.Find("ParticleManager/0"));
        Assert.True(StandInServer.RunFrames(() => finished.Count > 0));
        Assert.Equal(new[] { "0" }, finished);
    }

    [Fact]
    public void A_mutex_UI_closed_through_CloseUI_opens_again()
    {
        StandInServer.Boot();
        Assert.NotNull(UIManager.Instance.GetUIObject(EnumUIType.theResourceUpdataUI));
        UIManager.Instance.CloseUI(EnumUIType.theResourceUpdataUI);
        // Reopened as a mutex UI right after CloseUI; the object must exist again.
        UIManager.Instance.OpenMutexUI(false, EnumUIType.theResourceUpdataUI);
        Assert.NotNull(UIManager.Instance.GetUIObject(EnumUIType.theResourceUpdataUI));
    }

    [Fact]
    public void A_message_box_runs_its_own_handler_and_a_box_the_handler_opens_stays()
    {
        StandInServer.Boot();
        // Closes everything first, so the only message boxes are the ones opened here when
        // FindObjectOfType looks for one.
        UIManager.Instance.CloseAllUI();
        List<string> log = new List<string>();
        MessageBox first = UIPanelManager.Instance.OpenMessageBox("first", (obj, args, p1, p2) => log.Add("first"));
        StandInServer.Click(first.button_ConfireCenter);
        // A new box opens while the first one still plays its closing tween.
        MessageBox second = UIPanelManager.Instance.OpenMessageBox("second", (obj, args, p1, p2) =>
        {
            log.Add("second");
            UIPanelManager.Instance.OpenMessageBox("third");
        });
        StandInServer.Click(second.button_ConfireCenter);
        // Waits until the second box is destroyed. The third box, opened from the second's
        // handler, must survive that close.
        Assert.True(StandInServer.RunFrames(() => second == null));
        PlayerLoop.Frame(0.1f);

        Assert.Equal(new[] { "second" }, log);
        Assert.Equal("third", GameObject.FindObjectOfType<MessageBox>().label_Text.text);
    }
}
