using System;
using UnityEngine;
using Xunit;

public class NightTests
{
	/// <summary>
	/// Night abilities: a wolf's confirm with no pick is refused and a pick sends {action:2};
	/// the seer's pick {action:1} is answered "2号玩家是好人"; the witch saves the victim
	/// {action:3}, poisons {action:4} the next night and then gets no panel; the guard's pick
	/// {action:7} is confirmed "你守护了2号玩家".
	/// </summary>
	[Fact]
	public void NightAbilitiesSendThePicksAndShowTheReplies()
	{
		Play(server =>
		{
			Begin(2);
			Night(0);
			StandInServer.Click(Action().button_Confirm);
			Assert.Equal("请选择要猎杀的目标", GameObject.FindObjectOfType<MessageTips>().label_Text.text);
			StandInServer.Click(Row(3));
			server.Received("{\"action\":2,\"target\":3,\"t\":4002}");

			Begin(3);
			Night(0);
			StandInServer.Click(Row(2));
			StandInServer.Click(Action().button_Confirm);
			server.Received("{\"action\":1,\"target\":2,\"t\":4002}");
			StandInServer.Handle(MessageID.GameNightAction, "{\"action\": 1, \"identity\": 1, \"target\": 2}");
			Assert.EndsWith("2号玩家是好人[-]", Chat());

			Begin(4);
			Night(0);
			StandInServer.Handle(MessageID.GameNightAction, "{\"action\": 5, \"target\": 2}");
			Night(5);
			StandInServer.Click(Row(2));
			StandInServer.Click(Action().button_Confirm);
			server.Received("{\"action\":3,\"target\":2,\"t\":4002}");
			StandInServer.Handle(MessageID.GameNightAction, "{\"action\": 3, \"isUp\": 1}");
			Night(0);
			Night(5);
			StandInServer.Click(Row(3));
			StandInServer.Click(Action().button_Confirm);
			server.Received("{\"action\":4,\"target\":3,\"t\":4002}");
			StandInServer.Handle(MessageID.GameNightAction, "{\"action\": 4, \"isUp\": 1}");
			Night(0);
			Night(5);
			Assert.Null(Action());

			Begin(6);
			Night(0);
			StandInServer.Click(Row(2));
			StandInServer.Click(Action().button_Confirm);
			server.Received("{\"action\":7,\"target\":2,\"t\":4002}");
			StandInServer.Handle(MessageID.GameNightAction, "{\"action\": 7, \"isUp\": 1, \"target\": 2}");
			Assert.EndsWith("你守护了2号玩家[-]", Chat());
		});
	}

	/// <summary>
	/// Night ability panel: a wolf's panel is the only action panel shown.
	/// </summary>
	[Fact]
	public void OnlyTheActionsPanelIsShown()
	{
		Play(server =>
		{
			Begin(2);
			Night(0);
			Assert.Equal(new[] { true, false, false, false, false, false, false, false }, Array.ConvertAll(Action().act_Params, param => param.obj_Main.activeSelf));
		});
	}

	/// <summary>
	/// Sheriff election: Panel_InCop's confirm runs {action:1}; a voter picks a candidate
	/// {action:3,target}; the result screen and the chat name the elected sheriff.
	/// </summary>
	[Fact]
	public void SheriffElectionRunsVotesAndShowsTheResult()
	{
		Play(server =>
		{
			Begin(1);
			Day("\"schedule\": 1, \"time\": 15");
			StandInServer.Click(UIManager.Instance.GetUI<InCopUI>(EnumUIType.theInCopUI).button_Confirm);
			server.Received("{\"action\":1,\"t\":4102}");
			Assert.Null(UIManager.Instance.GetUI<InCopUI>(EnumUIType.theInCopUI));

			Day("\"schedule\": 2, \"elector\": [2, 3]");
			Day("\"schedule\": 4");
			StandInServer.Click(Row(3));
			server.Received("{\"action\":3,\"target\":3,\"t\":4102}");

			Day("\"schedule\": 5, \"copTitle\": 3, \"vote\": {\"1\": \"3\", \"4\": \"3\"}");
			Assert.Equal("竞选结果 : 3", UIManager.Instance.GetUI<VoteResultUI>(EnumUIType.theVoteResultUI).LabResult.text);
			Assert.Contains("3号当选警长", Chat());
		});
	}

	/// <summary>
	/// Speaking in turn: outside the turn the speak buttons are hidden; on the player's turn
	/// button_Speak sends {action:10}; while speaking a deduction tagging seat 2 good is posted
	/// {action:11}; ending the turn through the box sends {action:12}, and its reply hides them again.
	/// </summary>
	[Fact]
	public void SpeakingSendsStartDeductionsAndEnd()
	{
		Play(server =>
		{
			Begin(1);
			RoomUI room = UIManager.Instance.GetUI<RoomUI>(EnumUIType.theRoomUI);
			Assert.False(room.ObjSpeakList.activeSelf);
			Day("\"schedule\": 21, \"current\": 1, \"time\": 10, \"maxTime\": 60, \"order\": [1]");
			StandInServer.Click(room.button_Speak);
			server.Received("{\"action\":10,\"t\":4102}");
			StandInServer.Handle(MessageID.GameDayTimeAction, "{\"action\": 10, \"current\": 1}");

			StandInServer.Click(room.button_PlayerInteractive);
			PlayerInteractiveUI deduce = UIManager.Instance.GetUI<PlayerInteractiveUI>(EnumUIType.thePlayerInteractiveUI);
			StandInServer.Click(deduce.grid_Tag.gameObject.GetComponentInChildren<InteractiveItem>().button_Self);
			StandInServer.Click(Array.Find(deduce.GetComponentsInChildren<InteractivePlayerItem>(), item => item.label_Index.text == "2").button_Self);
			StandInServer.Click(deduce.button_Confirm);
			server.Received("{\"action\":11,\"msg\":\"我的推断信息:2号(好人) \",\"t\":4102}");

			StandInServer.Click(room.button_CancelSpeak);
			StandInServer.Click(UIManager.Instance.GetUI<MessageBoxTwoUI>(EnumUIType.theMessageBoxTwo).BtnOk);
			server.Received("{\"action\":12,\"t\":4102}");
			StandInServer.Handle(MessageID.GameDayTimeAction, "{\"action\": 12, \"current\": 1}");
			Assert.False(room.ObjSpeakList.activeSelf);
		});
	}

	/// <summary>
	/// Deductions: a player tagged good and then bad gives the good tag its count back.
	/// </summary>
	[Fact]
	public void RetaggingAPlayerGivesTheOldTagBack()
	{
		Play(server =>
		{
			Begin(1);
			StandInServer.Click(UIManager.Instance.GetUI<RoomUI>(EnumUIType.theRoomUI).button_PlayerInteractive);
			PlayerInteractiveUI deduce = UIManager.Instance.GetUI<PlayerInteractiveUI>(EnumUIType.thePlayerInteractiveUI);
			InteractiveItem[] tags = deduce.grid_Tag.gameObject.GetComponentsInChildren<InteractiveItem>();
			InteractivePlayerItem two = Array.Find(deduce.GetComponentsInChildren<InteractivePlayerItem>(), item => item.label_Index.text == "2");
			StandInServer.Click(tags[0].button_Self);
			StandInServer.Click(two.button_Self);
			StandInServer.Click(tags[1].button_Self);
			StandInServer.Click(two.button_Self);
			Assert.Equal(new[] { 3, 0 }, new[] { tags[0].GetIdentityNum(), tags[1].GetIdentityNum() });
		});
	}

	/// <summary>
	/// Deaths and exile vote: the death list and a peaceful night are announced; the vote's
	/// start shuts the last words' mic; the vote sends {action:22,target}; the result screen and chat
	/// tell "3号被放逐".
	/// </summary>
	[Fact]
	public void DeathsAreAnnouncedAndTheExileVoteIsSent()
	{
		Play(server =>
		{
			Begin(1);
			Day("\"schedule\": 10, \"die\": []");
			Assert.Equal("昨晚是平安夜", GameObject.FindObjectOfType<SuperTipsUI>().label_Text.text);
			Day("\"schedule\": 10, \"die\": [2, 4]");
			Assert.EndsWith("昨晚死亡玩家:2,4号[-]", Chat());

			VoiceModule voice = ModuleManager.Instance.GetModule<VoiceModule>();
			Day("\"schedule\": 12, \"current\": 1, \"time\": 10, \"maxTime\": 60");
			StandInServer.Handle(MessageID.GameDayTimeAction, "{\"action\": 10, \"current\": 1}");
			Assert.True(voice.IsMicOpen);
			Day("\"schedule\": 20");
			Assert.False(voice.IsMicOpen);
			Assert.Equal(-1, voice.CurrentIndex);

			Day("\"schedule\": 22, \"order\": [1, 3]");
			StandInServer.Click(Row(3));
			server.Received("{\"action\":22,\"target\":3,\"t\":4102}");
			Day("\"schedule\": 23, \"voteMax\": 3, \"vote\": {\"1\": \"3\"}");
			Assert.Equal("放逐结果 : 3", UIManager.Instance.GetUI<VoteResultUI>(EnumUIType.theVoteResultUI).LabResult.text);
			Assert.Contains("3号被放逐", Chat());
		});
	}

	/// <summary>
	/// Speaking in turn: leaving the game or releasing the voice module during a turn stops its
	/// countdown; after leaving nobody is the speaker.
	/// </summary>
	[Fact]
	public void LeavingOrReleasingStopsTheTurnCountdown()
	{
		Play(server =>
		{
			Begin(1);
			VoiceModule voice = ModuleManager.Instance.GetModule<VoiceModule>();
			Day("\"schedule\": 21, \"current\": 2, \"time\": 10, \"maxTime\": 60, \"order\": [2]");
			StandInServer.Handle(MessageID.GameRoleStatus, "{\"isUp\": 1}");
			Assert.Equal(-1, voice.CurrentIndex);
			Assert.Equal(EnumSpeakStatus.None, voice.SpeakStatus);

			Begin(1);
			Day("\"schedule\": 21, \"current\": 2, \"time\": 10, \"maxTime\": 60, \"order\": [2]");
			int left = voice.LeftTime;
			voice.Release();
			Singleton<MessageController>.Instance.SendNotification("gametimecount_onesecond", null);
			Assert.Equal(left, voice.LeftTime);
		});
	}

	/// <summary>
	/// Hunter: the hunter's pick sends {action:21,target}; the 4200 push tips the shot.
	/// </summary>
	[Fact]
	public void HunterShootsAndTheShotIsTipped()
	{
		Play(server =>
		{
			Begin(5);
			Day("\"schedule\": 11");
			StandInServer.Click(Row(2));
			StandInServer.Click(Action().button_Confirm);
			server.Received("{\"action\":21,\"target\":2,\"t\":4102}");
			StandInServer.Handle(MessageID.GameRoleStatus, "{\"index\": 2, \"status\": 1, \"action\": 21}");
			Assert.Equal("猎人对2号玩家开枪", GameObject.FindObjectOfType<SuperTipsUI>().label_Text.text);
		});
	}

	/// <summary>
	/// Sheriff badge: the sheriff hands the badge over {action:23,target}, or cancels and
	/// destroys it {action:24}; the 4201 push posts the handover to the chat.
	/// </summary>
	[Fact]
	public void TheSheriffHandsOverOrDestroysTheBadge()
	{
		Play(server =>
		{
			Begin(1);
			Day("\"schedule\": 13, \"copTitle\": 1");
			StandInServer.Click(Row(3));
			StandInServer.Click(Action().button_Confirm);
			server.Received("{\"action\":23,\"target\":3,\"t\":4102}");
			Day("\"schedule\": 26, \"copTitle\": 1");
			StandInServer.Click(Action().button_Cancel);
			server.Received("{\"action\":24,\"t\":4102}");
			StandInServer.Handle(MessageID.GamePoliceBadgeStatus, "{\"last\": 1, \"now\": 3}");
			Assert.EndsWith("1号把警徽移交给3号[-]", Chat());
		});
	}

	/// <summary>
	/// Werewolf self-destruct: at day a living wolf's button_Burst asks "是否要自爆？" and sends
	/// {action:20}; the reply hides the button and the 4200 push tips the self-destruct.
	/// </summary>
	[Fact]
	public void AWerewolfSelfDestructs()
	{
		Play(server =>
		{
			Begin(2);
			RoomUI room = UIManager.Instance.GetUI<RoomUI>(EnumUIType.theRoomUI);
			Day("\"schedule\": 0");
			StandInServer.Click(room.button_Burst);
			MessageBox box = GameObject.FindObjectOfType<MessageBox>();
			Assert.Equal("是否要自爆？", box.label_Text.text);
			StandInServer.Click(box.button_Confire);
			server.Received("{\"action\":20,\"t\":4102}");
			StandInServer.Handle(MessageID.GameDayTimeAction, "{\"action\": 20, \"isUp\": 1}");
			Assert.False(room.button_Burst.gameObject.activeSelf);
			StandInServer.Handle(MessageID.GameRoleStatus, "{\"index\": 1, \"status\": 1, \"action\": 20}");
			Assert.Equal("1号玩家自爆", GameObject.FindObjectOfType<SuperTipsUI>().label_Text.text);
		});
	}

	/// <summary>
	/// Interaction emotes: the panel lists the table's emotes; a targeted one with no target
	/// is refused; after a click on seat 2's role model it sends InteractAction {action,target}.
	/// </summary>
	[Fact]
	public void EmotesAreListedAndSentToTheClickedRole()
	{
		Play(server =>
		{
			Begin(1);
			RoomUI room = UIManager.Instance.GetUI<RoomUI>(EnumUIType.theRoomUI);
			StandInServer.Click(room.BtnInteractAction);
			InteractActionItem[] items = room.GetComponentsInChildren<InteractActionItem>();
			Assert.Equal(new[] { "亲吻", "鲜花", "鸡蛋", "心情" }, Array.ConvertAll(items, item => item.LabName.text));
			StandInServer.Click(items[0].ObjEvent.transform);
			Assert.Equal("您还未选择玩家", GameObject.FindObjectOfType<MessageTips>().label_Text.text);

			SceneLogicManager.Instance.CurrentScene.GetSpriteByIndex(2).gameObject.SendMessage("OnMouseUp");
			StandInServer.Click(items[0].ObjEvent.transform);
			server.Received("{\"action\":70001,\"target\":2,\"t\":7000}");
		}, true);
	}

	/// <summary>
	/// Boots the game on the main scene, with its 3D content when asked (a SceneRender as
	/// FrameworkTests builds it), connected to a stand-in server, as role 31, then runs the steps.
	/// </summary>
	static void Play(Action<StandInServer> steps, bool scene = false)
	{
		StandInServer.Boot();
		if (scene)
		{
			SceneRender render = new GameObject("SceneRender").AddComponent<SceneRender>();
			render.playerPositionGroupPoint = new GameObject("players");
			render.mainSceneGroup = new SceneGroup { focusCamera = new GameObject("main").AddComponent<Camera>() };
			render.loginSceneGroup = new SceneGroup { focusCamera = new GameObject("login").AddComponent<Camera>() };
			UnityEngine.Object.DontDestroyOnLoad(render.gameObject);
		}
		StandInServer.MainScene();
		using (StandInServer server = new StandInServer("{}"))
		{
			server.Connect();
			try
			{
				StandInServer.SetRole(new JSONObject("{\"roleBase\": {\"roleID\": 31, \"name\": \"p1\"}}"));
				steps(server);
			}
			finally
			{
				Singleton<GameNet>.Instance.Close();
			}
		}
	}

	/// <summary>GameBegin of four seats, the player (role 31) in seat 1 with this identity (1 villager, 2 wolf, 3 seer, 4 witch, 5 hunter, 6 guard).</summary>
	static void Begin(int identity)
	{
		string roles = "";
		for (int seat = 1; seat <= 4; seat++)
			roles += (seat > 1 ? ", " : "") + "{\"index\": " + seat + ", \"roleBase\": {\"roleID\": " + (30 + seat) + ", \"figure\": 1100000, \"name\": \"p" + seat + "\"}}";
		StandInServer.Handle(MessageID.GameBegin, "{\"identity\": " + identity + ", \"roomID\": 5, \"diff\": {\"1\": \"3\", \"2\": \"1\"}, \"roomRoles\": [" + roles + "]}");
	}

	static void Night(int schedule)
	{
		StandInServer.Handle(MessageID.GameNight, "{\"schedule\": " + schedule + ", \"night\": 1, \"day\": 1, \"time\": 30}");
	}

	static void Day(string fields)
	{
		StandInServer.Handle(MessageID.GameDayTime, "{\"day\": 1, \"night\": 0, " + fields + "}");
	}

	static ActionUI Action()
	{
		return UIManager.Instance.GetUI<ActionUI>(EnumUIType.theActionUI);
	}

	/// <summary>The action panel's toggle of the player in that seat.</summary>
	static UIToggle Row(int seat)
	{
		return Array.Find(Action().GetComponentsInChildren<ActionItemBase>(), item => item.label_name.text == "p" + seat).toggle_Self;
	}

	static string Chat()
	{
		return UIManager.Instance.GetUI<RoomUI>(EnumUIType.theRoomUI).ChatList.textLabel.text;
	}
}
