using System.Linq;
using UnityEngine;
using Xunit;

public class RoomTests
{
	const string Room = "\"roomID\": 5, \"roomName\": \"r\", \"roomNum\": 6, \"custom\": 1, \"status\": 1";

	/// <summary>The player, a, on the stand-in server and in room 5 as the create reply puts him there.</summary>
	static RoomUI EnterRoom(StandInServer server, string roomData)
	{
		StandInServer.Boot();
		server.Connect();
		StandInServer.MainScene();
		StandInServer.SetRole(new JSONObject("{\"roleBase\": {\"roleID\": 31, \"name\": \"a\"}}"));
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
	/// Seats (J12): the owner kicks seat 2 from the seat list ({action:5,index:2}) and the reply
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
	/// Leave the room (J13): 退出 and its box send GameRoleStatus {roomID}, whose isUp reply brings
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
				Assert.Contains("recv msg {\"roomID\":5,\"t\":4200}", server.Output);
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
}
