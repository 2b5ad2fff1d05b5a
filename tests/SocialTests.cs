using System.Linq;
using UnityEngine;
using Xunit;

public class SocialTests
{
	/// <summary>The lobby, as entering the game opens it.</summary>
	static void Lobby(StandInServer server)
	{
		server.LogIn();
		UIManager.Instance.OpenMutexUI(true, EnumUIType.theMainUI);
		Assert.True(StandInServer.RunFrames(() => Object.FindObjectOfType<ShopUI>() != null));
	}

	/// <summary>
	/// Friends: an empty search is refused; an id searches {action:3}, a name {action:8};
	/// a result's add sends {action:1}, answered by a tip. A pushed request's box accepts it ({action:6,target,id})
	/// and the reply lists the new friend in the lobby's friend panel.
	/// </summary>
	[Fact]
	public void SearchAddAndAcceptAPushedRequest()
	{
		using (StandInServer server = new StandInServer("{}"))
		{
			Lobby(server);
			try
			{
				FriendSearchTool search = Object.FindObjectOfType<FriendSearchTool>();
				StandInServer.Click(search.BtnSearch);
				Assert.Equal("搜索的名字或ID不能为空", StandInServer.Tip());
				search.InputContent.value = "32";
				StandInServer.Click(search.BtnSearch);
				search.InputContent.value = "b";
				StandInServer.Click(search.BtnSearch);
				server.Received("{\"action\":8,\"q\":\"b\",\"t\":8000}");
				server.Received("{\"action\":3,\"target\":32,\"t\":8000}");

				StandInServer.Handle(MessageID.Friend, "{\"action\": 8, \"firends\": [{\"roleID\": 32, \"name\": \"b\"}]}");
				FriendSearchItem found = Object.FindObjectOfType<FriendSearchItem>();
				Assert.Equal("b", found.LabName.text);
				StandInServer.Click(found.BtnAddition);
				server.Received("{\"action\":1,\"target\":32,\"t\":8000}");
				StandInServer.Handle(MessageID.Friend, "{\"action\": 1}");
				Assert.Equal("发送添加好友", StandInServer.Tip());

				StandInServer.Handle(MessageID.FriendPush, "{\"action\": 1, \"id\": 7, \"roleID\": 33, \"name\": \"c\"}");
				MessageBox box = Object.FindObjectOfType<MessageBox>();
				Assert.Equal("c请求添加你为好友", box.label_Text.text);
				StandInServer.Click(box.button_Confire);
				server.Received("{\"action\":6,\"target\":33,\"id\":7,\"t\":8000}");
				StandInServer.Handle(MessageID.Friend, "{\"action\": 6, \"target\": 33, \"id\": 7}");
				Assert.True(StandInServer.RunFrames(() => Object.FindObjectOfType<FriendMyUI>().GetComponentsInChildren<FriendMyItem>().Any(row => row.LabName.text == "c" && row.BtnChat.gameObject.activeSelf)));
			}
			finally
			{
				Singleton<GameNet>.Instance.Close();
			}
		}
	}

	/// <summary>
	/// Friends list and chat: an unread chat message adds no row to the lobby's friend
	/// panel; a friend's chat window closes by its close button; the disabled panel stops listening.
	/// </summary>
	[Fact]
	public void TheFriendPanelListsFriendsTheChatClosesAndTheHiddenPanelStopsListening()
	{
		using (StandInServer server = new StandInServer("{}"))
		{
			Lobby(server);
			try
			{
				FriendMyUI panel = Object.FindObjectOfType<FriendMyUI>();
				StandInServer.Handle(MessageID.Friend, "{\"action\": 4, \"firends\": [{\"roleID\": 32, \"name\": \"b\"}]}");
				StandInServer.Handle(MessageID.FriendPush, "{\"action\": 5, \"from\": 32, \"msg\": \"hi\"}");
				Assert.True(StandInServer.RunFrames(() => panel.GetComponentsInChildren<FriendMyItem>().Any(row => row.LabName.text == "b")));
				Assert.Single(panel.GetComponentsInChildren<FriendMyItem>(true));

				StandInServer.Click(panel.GetComponentsInChildren<FriendMyItem>()[0].BtnChat);
				FriendChatUI chat = UIManager.Instance.GetUI<FriendChatUI>(EnumUIType.theFriendChatUI);
				StandInServer.Click(chat.BtnClose);
				Assert.True(StandInServer.RunFrames(() => UIManager.Instance.GetUI<FriendChatUI>(EnumUIType.theFriendChatUI) == null));

				panel.gameObject.SetActive(false);
				PlayerLoop.Frame(0.02f);
				Assert.False(Singleton<MessageController>.Instance.HasNotificationHandler("friend_lists"));
			}
			finally
			{
				Singleton<GameNet>.Instance.Close();
			}
		}
	}

	/// <summary>
	/// Invite a friend: the room's invite button lists the friends after the status reply;
	/// an online friend gets the chat message naming the room, an offline one is refused.
	/// </summary>
	[Fact]
	public void InvitingSendsTheRoomToAnOnlineFriendOnly()
	{
		using (StandInServer server = new StandInServer("{}"))
		{
			server.LogIn();
			try
			{
				StandInServer.Handle(MessageID.Friend, "{\"action\": 4, \"firends\": [{\"roleID\": 32, \"name\": \"b\"}, {\"roleID\": 33, \"name\": \"c\"}]}");
				StandInServer.Handle(MessageID.CreateRoom, "{\"isUp\": 1, \"roomData\": {\"roomID\": 5, \"roomName\": \"r\", \"roomNum\": 6, \"status\": 1,"
					+ " \"roles\": [{\"roleBase\": {\"roleID\": 31, \"name\": \"a\"}}], \"indexs\": [31, 31, 0, 0]}}");
				StandInServer.Click(UIManager.Instance.GetUI<RoomUI>(EnumUIType.theRoomUI).BtnInviteFirend);
				server.Received("{\"action\":10,\"t\":8000}");
				StandInServer.Handle(MessageID.Friend, "{\"action\": 10, \"firends\": [{\"roleID\": 32, \"status\": 1}, {\"roleID\": 33, \"status\": 0}]}");
				FriendInviteUI invite = UIManager.Instance.GetUI<FriendInviteUI>(EnumUIType.theFriendInviteUI);
				Assert.True(StandInServer.RunFrames(() => invite.GetComponentsInChildren<FriendInviteItem>().Length == 2));
				FriendInviteItem[] rows = invite.GetComponentsInChildren<FriendInviteItem>();

				StandInServer.Click(rows.First(row => row.LabName.text == "c").BtnInvite);
				Assert.Equal("该好友不在线", StandInServer.Tip());
				StandInServer.Click(rows.First(row => row.LabName.text == "b").BtnInvite);
				Assert.Equal("邀请已发送", StandInServer.Tip());
				server.Received("{\"action\":5,\"target\":32,\"msg\":\"a邀请你进入房间5\",\"t\":8000}");
				Assert.DoesNotContain(server.Output, line => line.Contains("\"target\":33"));
			}
			finally
			{
				Singleton<GameNet>.Instance.Close();
			}
		}
	}

	/// <summary>
	/// Shop: buying 改名卡 asks first, sends ShopBuy {id} and the reply shows 购买成功; the
	/// diamond-priced 钻石 is refused with a tip and not sent.
	/// </summary>
	[Fact]
	public void BuyingSendsShopBuyAndDiamondItemsAreRefused()
	{
		using (StandInServer server = new StandInServer("{\"9999\": [{\"t\": 9999, \"isUp\": 1}]}"))
		{
			Lobby(server);
			try
			{
				ShopUI shop = Object.FindObjectOfType<ShopUI>();
				Assert.True(StandInServer.RunFrames(() => shop.GetComponentsInChildren<ShopGroupItem>().Length == 4));
				ShopGroupItem[] items = shop.GetComponentsInChildren<ShopGroupItem>();
				StandInServer.Click(items.First(item => item.LabName.text == "钻石").BtnBuy);
				Assert.Equal("暂不支持购买钻石", StandInServer.Tip());
				StandInServer.Click(items.First(item => item.LabName.text == "改名卡").BtnBuy);
				MessageBox box = Object.FindObjectOfType<MessageBox>();
				Assert.Equal("是否要购买改名卡？", box.label_Text.text);
				StandInServer.Click(box.button_Confire);
				Assert.True(StandInServer.RunFrames(() => Object.FindObjectOfType<MessageTips>().label_Text.text == "购买成功"));
				Assert.Equal(new[] { "recv msg {\"id\":90001,\"t\":9999}" }, server.Output.FindAll(line => line.StartsWith("recv msg") && line.Contains("\"t\":9999")).ToArray());
			}
			finally
			{
				Singleton<GameNet>.Instance.Close();
			}
		}
	}
}
