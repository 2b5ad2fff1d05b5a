using System.Linq;
using UnityEngine;
using Xunit;

public class RoomTests
{
	const string Room = "\"roomID\": 5, \"roomName\": \"r\", \"roomNum\": 6, \"custom\": 1, \"status\": 1";

	/// <summary>The player, a, on the stand-in server and in room 5 as the create reply puts him there.</summary>
	static RoomUI EnterRoom(StandInServer server, string roomData)
	{
		server.LogIn();
		StandInServer.Handle(MessageID.CreateRoom, "{\"isUp\": 1, \"roomData\": {" + roomData + "}}");
		return UIManager.Instance.GetUI<RoomUI>(EnumUIType.theRoomUI);
	}

	static RoomDetailItem Seat(RoomDetailUI detail, int index)
	{
		return detail.Grid.GetComponentsInChildren<RoomDetailItem>().First(seat => seat.LabIndex.text == index.ToString());
	}

	static void ClickMenuRow(RoomDetailUI detail, string text)
	{
		RoomDetailMenuItem row = detail.GetComponentsInChildren<RoomDetailMenuItem>().First(item => item.LabText.text == text);
		UICamera.Notify(row.LabText.gameObject, "OnClick", null);
	}

	/// <summary>
	/// Seats: the owner kicks seat 2 from the seat list ({action:5,index:2}) and the reply
	/// empties it; an empty seat's 交换位置 sends {action:8,index}; an observer is refused with a tip.
	/// </summary>
	[Fact]
	public void TheOwnerKicksAndChangesSeatAndAnObserverIsBlocked()
	{
		using (StandInServer server = new StandInServer("{}"))
		{
			RoomUI room = EnterRoom(server, Room + ", \"roles\": [{\"roleBase\": {\"roleID\": 31, \"name\": \"a\"}}, {\"roleBase\": {\"roleID\": 32, \"name\": \"b\"}}],"
				+ " \"indexs\": [31, 31, 32, 0]");
			try
			{
				UICamera.Notify(room.BtnDetail.gameObject, "OnClick", null);
				PlayerLoop.Frame(0.02f);
				RoomDetailUI detail = UIManager.Instance.GetUI<RoomDetailUI>(EnumUIType.theRoomDetailUI);
				Assert.Equal("b", Seat(detail, 2).LabName.text);
				UICamera.Notify(Seat(detail, 2).ObjEvent, "OnClick", null);
				ClickMenuRow(detail, "踢出房间");
				server.Received("{\"action\":5,\"index\":2,\"t\":3011}");
				StandInServer.Handle(MessageID.RoomAction, "{\"action\": 5, \"roomData\": {" + Room + ", \"roles\": [{\"roleBase\": {\"roleID\": 31, \"name\": \"a\"}}], \"indexs\": [31, 31, 0, 0]}}");
				Assert.True(Seat(detail, 2).ObjEmpty.activeSelf);

				UICamera.Notify(Seat(detail, 3).ObjEvent, "OnClick", null);
				ClickMenuRow(detail, "交换位置");
				server.Received("{\"action\":8,\"index\":3,\"t\":3011}");

				StandInServer.Handle(MessageID.RoomRefresh, "{\"action\": 9, \"roomData\": {" + Room + ", \"roles\": [], \"watchs\": [{\"roleBase\": {\"roleID\": 31, \"name\": \"a\"}}], \"indexs\": [0, 0, 0, 0]}}");
				UICamera.Notify(Seat(detail, 1).ObjEvent, "OnClick", null);
				PlayerLoop.Frame(0.02f);
				Assert.Equal("旁观身份不允许使用此功能", Object.FindObjectOfType<MessageTips>().label_Text.text);
				Assert.Empty(detail.GetComponentsInChildren<RoomDetailMenuItem>());
			}
			finally
			{
				Singleton<GameNet>.Instance.Close();
			}
		}
	}

	/// <summary>
	/// Leave the room: 退出 and its box send GameRoleStatus {roomID}, whose isUp reply brings
	/// back the lobby; a pushed kick (RoomRefresh {action:5}) does the same with its tip.
	/// </summary>
	[Fact]
	public void LeavingOrBeingKickedReturnsToTheLobby()
	{
		string roomData = Room + ", \"roles\": [{\"roleBase\": {\"roleID\": 31, \"name\": \"a\"}}], \"indexs\": [31, 31, 0, 0]";
		using (StandInServer server = new StandInServer("{\"4200\": [{\"t\": 4200, \"isUp\": 1}]}"))
		{
			RoomUI room = EnterRoom(server, roomData);
			try
			{
				UICamera.Notify(room.button_Exit.gameObject, "OnClick", null);
				PlayerLoop.Frame(0.02f);
				MessageBox box = Object.FindObjectOfType<MessageBox>();
				Assert.Equal("是否要退出房间", box.label_Text.text);
				UICamera.Notify(box.button_Confire.gameObject, "OnClick", null);
				Assert.True(StandInServer.RunFrames(() => UIManager.Instance.GetUI<MainUI>(EnumUIType.theMainUI) != null));
				server.Received("{\"roomID\":5,\"t\":4200}");
				Assert.Null(UIManager.Instance.GetUI<RoomUI>(EnumUIType.theRoomUI));
				Assert.Null(RoomModule.Instance.GetCurrentRoomData);

				StandInServer.Handle(MessageID.CreateRoom, "{\"isUp\": 1, \"roomData\": {" + roomData + "}}");
				Assert.NotNull(UIManager.Instance.GetUI<RoomUI>(EnumUIType.theRoomUI));
				StandInServer.Handle(MessageID.RoomRefresh, "{\"action\": 5}");
				Assert.NotNull(UIManager.Instance.GetUI<MainUI>(EnumUIType.theMainUI));
				Assert.Null(UIManager.Instance.GetUI<RoomUI>(EnumUIType.theRoomUI));
				Assert.Equal("您已经被请出了房间", Object.FindObjectOfType<MessageTips>().label_Text.text);
			}
			finally
			{
				Singleton<GameNet>.Instance.Close();
			}
		}
	}

	/// <summary>
	/// Create or edit a room: the lobby room panel's BtnCreate opens the create screen, which
	/// refuses a too-short name and sends CreateRoom 3010; the owner's BtnSetting edits it ({action:7}).
	/// </summary>
	[Fact]
	public void TheLobbyCreatesARoomAndTheOwnerEditsIt()
	{
		using (StandInServer server = new StandInServer("{}"))
		{
			server.LogIn();
			try
			{
				UIManager.Instance.OpenMutexUI(true, EnumUIType.theMainUI);
				Assert.True(StandInServer.RunFrames(() => Object.FindObjectOfType<RoomListUI>() != null));
				StandInServer.Click(Object.FindObjectOfType<RoomListUI>().BtnCreate);
				RoomCreateUI create = UIManager.Instance.GetUI<RoomCreateUI>(EnumUIType.theRoomCreateUI);
				Assert.Equal("创建房间", create.LabTitle.text);
				create.InputRoomName.value = "abc";
				StandInServer.Click(create.BtnCreate);
				Assert.Equal("房间名称最少为4个字", StandInServer.Tip());
				create.InputRoomName.value = "abcd";
				StandInServer.Click(create.BtnCreate);
				server.Received("{\"roomName\":\"abcd\",\"roomNum\":\"9\",\"t\":3010}");

				string roomData = "\"roomID\": 5, \"roomName\": \"abcd\", \"roomNum\": 9, \"custom\": 1, \"status\": 1, \"roles\": [{\"roleBase\": {\"roleID\": 31, \"name\": \"a\"}}], \"indexs\": [31, 31, 0]";
				StandInServer.Handle(MessageID.CreateRoom, "{\"isUp\": 1, \"roomData\": {" + roomData + "}}");
				RoomUI room = UIManager.Instance.GetUI<RoomUI>(EnumUIType.theRoomUI);
				StandInServer.Click(room.BtnSetting);
				create = UIManager.Instance.GetUI<RoomCreateUI>(EnumUIType.theRoomCreateUI);
				Assert.Equal("修改房间", create.LabTitle.text);
				create.InputRoomName.value = "efgh";
				StandInServer.Click(create.BtnCreate);
				server.Received("{\"action\":7,\"roomName\":\"efgh\",\"roomPass\":\"\",\"roomNum\":\"9\",\"t\":3011}");
				StandInServer.Handle(MessageID.RoomAction, "{\"action\": 7, \"roomData\": {" + roomData.Replace("abcd", "efgh") + "}}");
				Assert.Null(UIManager.Instance.GetUI<RoomCreateUI>(EnumUIType.theRoomCreateUI));
				Assert.Equal("[5] efgh", room.label_RoomName.text);
			}
			finally
			{
				Singleton<GameNet>.Instance.Close();
			}
		}
	}

	/// <summary>
	/// Ready and countdown: BtnReady sends {action:2}; RoomReady 3015 opens the countdown and
	/// RoomOverReady 3016 closes it and brings BtnReady back; a countdown run to its end closes and
	/// shows the identity card.
	/// </summary>
	[Fact]
	public void ReadyCountsDownToTheIdentityCardUnlessCancelled()
	{
		using (StandInServer server = new StandInServer("{}"))
		{
			RoomUI room = EnterRoom(server, Room + ", \"roles\": [{\"roleBase\": {\"roleID\": 31, \"name\": \"a\"}}], \"indexs\": [31, 31, 0, 0]");
			try
			{
				StandInServer.Click(room.BtnReady);
				server.Received("{\"action\":2,\"t\":3011}");
				StandInServer.Handle(MessageID.RoomReady, "{\"time\": 6}");
				Assert.NotNull(UIManager.Instance.GetUI<GameStartEffectUI>(EnumUIType.theGameStartEffectUI));
				Assert.False(room.BtnReady.gameObject.activeInHierarchy);
				StandInServer.Handle(MessageID.RoomOverReady, "{}");
				Assert.Null(UIManager.Instance.GetUI<GameStartEffectUI>(EnumUIType.theGameStartEffectUI));
				Assert.True(room.BtnReady.gameObject.activeInHierarchy);

				StandInServer.Handle(MessageID.RoomReady, "{\"time\": 6}");
				Assert.False(room.toggle_Identity.gameObject.activeSelf);
				GameStartEffectUI effect = UIManager.Instance.GetUI<GameStartEffectUI>(EnumUIType.theGameStartEffectUI);
				for (int i = 0; i < 500 && effect != null; i++)
					PlayerLoop.Frame(0.02f);
				Assert.True(effect == null);
				Assert.True(room.toggle_Identity.gameObject.activeSelf);
			}
			finally
			{
				Singleton<GameNet>.Instance.Close();
			}
		}
	}

	/// <summary>
	/// The room's speaking turn: RoomTalk with the player's seat opens the mic; the countdown
	/// to a game closes it; back in the ready room the player's next turn opens it again.
	/// </summary>
	[Fact]
	public void TheRoomTurnOpensTheMicAgainAfterTheRoomLeftReady()
	{
		string roomData = Room + ", \"roles\": [{\"roleBase\": {\"roleID\": 31, \"name\": \"a\"}}], \"indexs\": [31, 31, 0, 0]";
		using (StandInServer server = new StandInServer("{}"))
		{
			EnterRoom(server, roomData);
			try
			{
				VoiceModule voice = ModuleManager.Instance.GetModule<VoiceModule>();
				StandInServer.Handle(MessageID.RoomTalk, "{\"current\": 1, \"maxTime\": 60, \"sayList\": [1]}");
				Assert.True(voice.IsMicOpen);
				StandInServer.Handle(MessageID.RoomReady, "{\"time\": 6}");
				Assert.False(voice.IsMicOpen);
				StandInServer.Handle(MessageID.RoomOverReady, "{}");
				StandInServer.Handle(MessageID.RoomRefresh, "{\"action\": 11, \"roomData\": {" + roomData + "}}");
				StandInServer.Handle(MessageID.RoomTalk, "{\"current\": 1, \"maxTime\": 60, \"sayList\": [1]}");
				Assert.True(voice.IsMicOpen);
			}
			finally
			{
				Singleton<GameNet>.Instance.Close();
			}
		}
	}

	/// <summary>
	/// Reconnect and rebuild: RoleCurrentScene 1009 {scene:2} asks GetRoomInfo 1008, whose
	/// ReBuildRoomInfo 3500 opens the running room with the wolf's controls; the heartbeat runs
	/// afterwards; the first speaking turn is capped to its time; Error 1008 goes back to login.
	/// </summary>
	[Fact]
	public void AReconnectRebuildsTheRunningGameAndError1008GoesBackToLogin()
	{
		using (StandInServer server = new StandInServer("{\"1008\": [{\"t\": 3500, \"roomID\": 5, \"day\": 1, \"night\": 0, \"identity\": 2,"
			+ " \"roomRoles\": [{\"index\": 1, \"roleBase\": {\"roleID\": 31, \"name\": \"a\"}}, {\"index\": 2, \"roleBase\": {\"roleID\": 32, \"name\": \"b\"}}]}]}"))
		{
			StandInServer.Boot();
			server.Connect();
			try
			{
				StandInServer.SetRole(new JSONObject("{\"roleBase\": {\"roleID\": 31, \"name\": \"a\"}}"));
				ModuleManager.Instance.GetModule<PlayerModule>().loginInfo.heartBeat = 1;
				StandInServer.Handle(MessageID.RoleCurrentScene, "{\"scene\": 2}");
				server.Received("{\"t\":1008}");
				Assert.True(StandInServer.RunFrames(() => UIManager.Instance.GetUI<RoomUI>(EnumUIType.theRoomUI) != null));
				PlayerLoop.Frame(0.02f);
				RoomUI room = UIManager.Instance.GetUI<RoomUI>(EnumUIType.theRoomUI);
				Assert.True(room.button_Burst.gameObject.activeInHierarchy);
				Assert.False(room.BtnReady.gameObject.activeInHierarchy);
				Assert.False(room.BtnCancelReady.gameObject.activeInHierarchy);
				server.Received("{\"roleID\":31,\"t\":1}");

				// the first turn after the rebuild lasts only its time, not maxTime
				StandInServer.Handle(MessageID.GameDayTime, "{\"schedule\": 21, \"current\": 1, \"time\": 10, \"maxTime\": 60, \"order\": [1]}");
				StandInServer.Handle(MessageID.GameDayTimeAction, "{\"action\": 10, \"current\": 1}");
				Assert.InRange(ModuleManager.Instance.GetModule<VoiceModule>().LeftTime, 9, 10);

				StandInServer.Handle(MessageID.Error, "{\"code\": 1008}");
				Assert.True(StandInServer.RunFrames(() => Object.FindObjectOfType<RegisterUI>() != null));
				Assert.Null(UIManager.Instance.GetUI<RoomUI>(EnumUIType.theRoomUI));
			}
			finally
			{
				Game.Instance.StopHeartbeat();
				Singleton<GameNet>.Instance.Close();
			}
		}
	}
}