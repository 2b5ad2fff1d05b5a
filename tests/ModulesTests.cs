/*
 * Each test wipes the shared singletons with Reset, loads fresh modules, and feeds server JSON
 * straight into the handler the message factory builds for an id. It then checks what the modules
 * store and what they broadcast through MessageController. Listen must be called after Reset,
 * because Reset removes every registered notification. Barrage registers style prototypes in
 * PrototypeManager so the danmaku module can find them without loading table files.
 */
using System.Collections.Generic;
using System.Xml;
using SocketIO;
using UnityEngine;
using Xunit;

/// <summary>
/// Mail, danmaku, chat, friends and the room list: server messages handed to the handlers the
/// factory makes, then what the modules hold and notify.
/// </summary>
public class ModulesTests
{
	/// <summary>
	/// Role id of the logged-in player; the friend tests expect it in the "to" field of messages
	/// filed for this player.
	/// </summary>
	const int Me = 20001;

	/// <summary>
	/// Clears the frame loop, registered modules, notifications and prototypes, and only then loads
	/// the given modules, so anything they set up while loading survives the clearing.
	/// </summary>
	static void Reset(params BaseObject[] modules)
	{
		PlayerLoop.Reset();
		ModuleManager.Instance.UnRegisterAllModule();
		Singleton<MessageController>.Instance.RemoveAllNotification();
		PrototypeManager.Instance.Release();
		foreach (BaseObject module in modules)
			module.Load();
	}

	/// <summary>
	/// Handling is synchronous, so a test can assert right after the call. The event name "msg"
	/// only wraps the JSON body for HandleMessage.
	/// </summary>
	static void Handle(MessageID id, string json)
	{
		Factory_CreateMessage.Instance.CreateNetMessage(id).HandleMessage(new SocketIOEvent("msg", new JSONObject(json)));
	}

	/// <summary>
	/// The returned list is live: each notification sent under this name is appended as it arrives,
	/// so tests read counts and contents after handling.
	/// </summary>
	static List<Notification> Listen(string name)
	{
		List<Notification> got = new List<Notification>();
		Singleton<MessageController>.Instance.AddNotification(name, n => got.Add(n));
		return got;
	}

	/// <summary>
	/// Tests that call this ignore the returned instance and rely on the role update it makes, such
	/// as the recipient id Me on friend chat.
	/// </summary>
	static PlayerModule LoggedIn()
	{
		PlayerModule player = new PlayerModule();
		player.Load();
		player.UpdateRoleInfo(new JSONObject("{\"roleBase\":{\"roleID\":" + Me + ",\"name\":\"me\"}}"));
		return player;
	}

	/// <summary>
	/// Builds an XML item with the attributes BarragePrototype.LoadData reads, then indexes the
	/// prototype both globally by pid and under the barrage table, overwriting any entry with the
	/// same pid.
	/// </summary>
	static BarragePrototype Barrage(int pid, BulletScreenModule.EnumType type, int subType, string param, int coinType, int coin)
	{
		XmlElement node = new XmlDocument().CreateElement("item");
		node.SetAttribute("pid", pid.ToString());
		node.SetAttribute("itemType", ((int)type).ToString());
		node.SetAttribute("subType", subType.ToString());
		node.SetAttribute("itemParam", param);
		node.SetAttribute("coinType", coinType.ToString());
		node.SetAttribute("coinNumber", coin.ToString());
		BarragePrototype data = new BarragePrototype();
		data.LoadData(node);
		PrototypeManager manager = PrototypeManager.Instance;
		manager.dicAllPrototypeData[pid] = data;
		// Reset releases PrototypeManager, so the barrage table is created again on the first call
		// of each test.
		if (!manager.dicAllTableData.ContainsKey(TableIdDefine.TAB_BARRAGE))
			manager.dicAllTableData[TableIdDefine.TAB_BARRAGE] = new Dictionary<int, BasePrototype>();
		manager.dicAllTableData[TableIdDefine.TAB_BARRAGE][pid] = data;
		return data;
	}

	[Fact]
	public void MailIsGotClaimedAndPushed()
	{
		EmailModule mail = new EmailModule();
		Reset(mail);
		List<Notification> events = Listen("game_email_event");

		// Only the state-0 mail counts toward EmailCount, so the count is 1 here; claiming mail 1
		// with action 3 sets it to Normal and drops the count to 0.
		Handle(MessageID.GetEmail, "{\"action\":1,\"emails\":[{\"id\":1,\"title\":\"t1\",\"content\":\"c1\",\"state\":0},{\"id\":2,\"title\":\"t2\",\"content\":\"c2\",\"state\":1}]}");
		Assert.Equal(new[] { "t1", "t2" }, mail.GetAllEmail().ConvertAll(e => e.Title));
		Assert.Equal(1, mail.EmailCount);
		Assert.Equal(EnumEmailAction.GetAll, (EnumEmailAction)events[0].Content);

		Handle(MessageID.GetEmail, "{\"action\":3,\"id\":1}");
		Assert.Equal(EnumEmailState.Normal, mail.GetAllEmail()[0].State);
		Assert.Equal(0, mail.EmailCount);

		// A pushed mail is appended as the third entry; state -1 maps to None and counts again, so
		// EmailCount returns to 1.
		Handle(MessageID.PushEmail, "{\"emails\":[{\"id\":3,\"title\":\"t3\",\"content\":\"c3\",\"state\":-1}]}");
		Assert.Equal(EnumEmailState.None, mail.GetAllEmail()[2].State);
		Assert.Equal(1, mail.EmailCount);

		// Action 2 empties the list; each of the four handled messages raised one
		// game_email_event.
		Handle(MessageID.GetEmail, "{\"action\":2}");
		Assert.Empty(mail.GetAllEmail());
		Assert.Equal(4, events.Count);
	}

	[Fact]
	public void PushedDanmakuIsHandedToTheDetailView()
	{
		BulletScreenModule danmaku = new BulletScreenModule();
		Reset(danmaku);
		// One style per type; the push message names each style by its pid.
		Barrage(50000001, BulletScreenModule.EnumType.ShowModel, (int)BulletScreenModule.EnumSubShowModel.Fixation, "", 1, 0);
		Barrage(50000002, BulletScreenModule.EnumType.ShowTime, 1, "5", 1, 0);
		Barrage(50000003, BulletScreenModule.EnumType.TxtColor, (int)BulletScreenModule.EnumSubColor.Red, "ff0000", 1, 0);
		Barrage(50000004, BulletScreenModule.EnumType.TxtSize, (int)BulletScreenModule.EnumSubSize.Large, "30", 1, 0);
		List<Notification> pushed = Listen("game_bullet_screen_push");

		Handle(MessageID.PushBulletScreen, "{\"msg\":\"hi\",\"model\":50000001,\"time\":50000002,\"color\":50000003,\"size\":50000004}");

		Notification n = Assert.Single(pushed);
		Assert.Equal("hi", n.Content);
		// The hex parameter "ff0000" becomes pure red, the time parameter "5" becomes 5 seconds
		// and the size parameter becomes 30.
		Assert.Equal(new Color(1f, 0f, 0f), n.GetParam<Color>(0));
		Assert.Equal(5f, n.GetParam<float>(1));
		Assert.Equal(30, n.GetParam<int>(2));
		Assert.Equal(2, n.GetParam<int>(3));
	}

	[Fact]
	public void DanmakuPriceSumsTheChosenStylesByCoinType()
	{
		BulletScreenModule danmaku = new BulletScreenModule();
		Reset(danmaku);
		// The coin type decides the total: 1 adds to NeedCoin, 2 adds to NeedGold. Defaults are
		// the first style of each type, so 10 + 20 gives 30 coin and the colour gives 1 gold.
		Barrage(50000001, BulletScreenModule.EnumType.ShowModel, 1, "", 1, 10);
		BarragePrototype fixation = Barrage(50000002, BulletScreenModule.EnumType.ShowModel, 2, "", 2, 3);
		Barrage(50000003, BulletScreenModule.EnumType.ShowTime, 1, "5", 1, 20);
		Barrage(50000004, BulletScreenModule.EnumType.TxtColor, 1, "0000ff", 2, 1);
		List<Notification> money = Listen("game_bullet_screen_money");

		// the first of each group is chosen until the player picks another
		Assert.Equal(30, danmaku.NeedCoin);
		Assert.Equal(1, danmaku.NeedGold);

		// Replacing the first show-model style with this one gives coin 20 and gold 1 + 3 = 4, and
		// raises one money notification.
		danmaku.SelectBullectType(fixation);
		Assert.Same(fixation, danmaku.GetSelect((int)BulletScreenModule.EnumType.ShowModel));
		Assert.Equal(20, danmaku.NeedCoin);
		Assert.Equal(4, danmaku.NeedGold);
		Assert.Single(money);
	}

	/// <summary>
	/// Each row pairs a message id and action with the channel it is filed in and the notification
	/// raised for it.
	/// </summary>
	[Theory]
	[InlineData(MessageID.RoomChatMessage, "{\"action\":1,\"msg\":\"hello\",\"index\":2}", EnumChatChannel.Dead, "chat_game_dead")]
	[InlineData(MessageID.RoomChatMessage, "{\"action\":3,\"msg\":\"hello\",\"index\":2}", EnumChatChannel.RoomGame, "chat_game_room")]
	[InlineData(MessageID.GameNightAction, "{\"action\":6,\"msg\":\"hello\",\"index\":2}", EnumChatChannel.Identity, "chat_game_wolf")]
	[InlineData(MessageID.GameDayTimeAction, "{\"action\":11,\"msg\":\"hello\",\"index\":2}", EnumChatChannel.RoomGame, "chat_game_room")]
	public void ChatLandsInItsChannelUnderTheSpeakersName(MessageID id, string json, EnumChatChannel channel, string notification)
	{
		ChatModule chat = new ChatModule();
		GameModule game = new GameModule();
		Reset(chat, game);
		LoggedIn();
		// The speaker is found by seat index 2, which gives the name "Two" in the formatted line.
		BattlePlayerData two = new BattlePlayerData(new JSONObject("{\"index\":2,\"roleBase\":{\"roleID\":102,\"name\":\"Two\"}}"), EnumPlayerIdentity.Unknown, null);
		game.InitBattleData(1, new List<BattlePlayerData> { two });
		List<Notification> got = Listen(notification);

		Handle(id, json);

		ChatData data = Assert.Single(chat.GetDataList(channel));
		Assert.Same(data, Assert.Single(got).Content);
		// Speaker name in colour 3de1e5, then the text in white.
		Assert.Equal("[3de1e5]Two[-]:[ffffff]hello[-]", data.ToString());
	}

	[Fact]
	public void ObserverChatLandsInTheObserverChannelAndRepliesAreNotQueued()
	{
		ChatModule chat = new ChatModule();
		Reset(chat, new RoomModule(), new GameModule());

		// The observer line carries a roleID rather than a seat index and still lands in the
		// Observer channel.
		Handle(MessageID.RoomChatMessage, "{\"action\":2,\"msg\":\"watching\",\"roleID\":300}");
		// An isUp reply to the player's own send is not stored in RoomGame.
		Handle(MessageID.RoomChatMessage, "{\"isUp\":1,\"action\":3,\"msg\":\"mine\"}");

		Assert.EndsWith("[ffffff]watching[-]", Assert.Single(chat.GetDataList(EnumChatChannel.Observer)).ToString());
		Assert.Empty(chat.GetDataList(EnumChatChannel.RoomGame));
		// A message with empty text formats as an empty string.
		Assert.Equal(string.Empty, new ChatData("n", "", EnumChatChannel.RoomGame, Color.white, Color.white).ToString());
	}

	[Fact]
	public void FriendListThenAStatusUpdate()
	{
		FriendModule friends = new FriendModule();
		Reset(friends);
		List<Notification> lists = Listen("friend_lists");
		List<Notification> statuses = Listen("friend_status");

		// Status 1 maps to OnLine; area and exp are copied onto the friend.
		Handle(MessageID.Friend, "{\"action\":4,\"firendNum\":2,\"firends\":[{\"roleID\":11,\"name\":\"A\",\"sex\":1,\"exp\":10,\"area\":3,\"status\":1},{\"roleID\":12,\"name\":\"B\",\"status\":0}]}");
		Assert.Equal(2, friends.FriendNum);
		FriendData a = friends.GetFriend(11);
		Assert.Equal(new object[] { "A", EnumFriendStatus.OnLine, 3, 10 }, new object[] { a.Name, a.Status, a.Area, a.Exp });
		Assert.Single(lists);

		// Only known friends are updated, so role 99 is not added; the whole batch raises one
		// friend_status notification.
		Handle(MessageID.Friend, "{\"action\":10,\"firends\":[{\"roleID\":12,\"status\":2},{\"roleID\":99,\"status\":1}]}");
		Assert.Equal(EnumFriendStatus.PlayGame, friends.GetFriend(12).Status);
		Assert.Equal(EnumFriendStatus.OnLine, friends.GetFriend(11).Status);
		Assert.Null(friends.GetFriend(99));
		Assert.Single(statuses);
	}

	[Fact]
	public void FriendChatIsFiledUnderTheOtherParty()
	{
		FriendModule friends = new FriendModule();
		Reset(friends);
		LoggedIn();
		Handle(MessageID.Friend, "{\"action\":4,\"firends\":[{\"roleID\":11,\"name\":\"A\",\"status\":1}]}");
		List<Notification> chats = Listen("friend_chat");

		// A pushed message is filed under the sender's id, with Me as recipient.
		Handle(MessageID.FriendPush, "{\"action\":5,\"from\":11,\"msg\":\"hi\"}");
		OldMsgData history = friends.GetHistory(11);
		Assert.Equal(11, history.ToUid);
		ChatMsgData msg = Assert.Single(history.ListData);
		Assert.Equal(new object[] { Me, 11, "hi" }, new object[] { msg.To, msg.From, msg.Content });
		Assert.Same(msg, Assert.Single(chats).Content);

		// Offline messages from action 9 are appended to the same history, and the friend is
		// listed as unread.
		Handle(MessageID.Friend, "{\"action\":9,\"msgs\":[{\"action\":5,\"id\":7,\"to\":" + Me + ",\"from\":11,\"time\":5,\"msg\":\"later\"}]}");
		Assert.Same(friends.GetFriend(11), Assert.Single(friends.GetUnread()).Target);
		Assert.Equal(2, friends.GetHistory(11).ListData.Count);

		// two sends before the first acknowledgement: each ack files its own text
		friends.SendMsgContent(11, "one");
		friends.SendMsgContent(11, "two");
		Handle(MessageID.Friend, "{\"action\":5}");
		Handle(MessageID.Friend, "{\"action\":5}");
		Assert.Equal(new[] { "hi", "later", "one", "two" }, friends.GetHistory(11).ListData.ConvertAll(m => m.Content));
	}

	[Fact]
	public void RoomListPageIsStoredAndAnnounced()
	{
		RoomModule rooms = new RoomModule();
		Reset(rooms);
		List<Notification> pages = Listen("room_list");
		string list = string.Empty;
		// One full page of rooms with ids 101 upward; the last id, 110, and HasNextRoom follow
		// from the page being full.
		for (int i = 1; i <= RoomModule.PAGE_COUNT; i++)
			list += (i > 1 ? "," : "") + "{\"roomID\":" + (100 + i) + ",\"roomName\":\"r" + i + "\",\"roomNum\":9,\"status\":0,\"roleNum\":3}";

		Handle(MessageID.RoomList, "{\"isUp\":1,\"type\":0,\"special\":-1,\"roomList\":[" + list + "]}");
		RoomListData page = Assert.IsType<RoomListData>(Assert.Single(pages).Content);
		Assert.Same(page, rooms.GetRoomDataList(1));
		Assert.Equal(RoomModule.PAGE_COUNT, page.MapRooms.Count);
		Assert.Equal(110, page.GetLastRoom().RoomID);
		Assert.True(page.HasNextRoom);

		// An empty page announces null content and clears HasNextRoom on the stored page.
		Handle(MessageID.RoomList, "{\"isUp\":1,\"type\":0,\"roomList\":[]}");
		Assert.Null(pages[1].Content);
		Assert.False(page.HasNextRoom);
	}

	/// <summary>A random join over two stored pages of three open rooms joins one each time, whichever page it picks.</summary>
	[Fact]
	public void RandomJoinJoinsARoomOnAnyStoredPage()
	{
		RoomModule rooms = new RoomModule();
		Reset(rooms);
		// Two pages of three rooms each (ids 1–3 and 4–6), stored as two entries in MapRooms.
		for (int page = 0; page < 2; page++)
			Handle(MessageID.RoomList, "{\"isUp\":1,\"type\":0,\"roomList\":[{\"roomID\":" + (page * 3 + 1) + ",\"roomNum\":9},{\"roomID\":" + (page * 3 + 2)
				+ ",\"roomNum\":9},{\"roomID\":" + (page * 3 + 3) + ",\"roomNum\":9}]}");
		Assert.Equal(2, rooms.MapRooms.Count);
		// The page is picked at random, so twenty tries check that every pick finds a room to
		// join.
		for (int i = 0; i < 20; i++)
			Assert.True(rooms.RandomAddRoom(2));
	}
}
