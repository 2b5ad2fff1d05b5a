using System.Linq;
using UnityEngine;
using Xunit;

public class LobbyTests
{
	/// <summary>The player, a, logged in with these role fields and contest_exp, in the lobby as entering the game opens it.</summary>
	static MainUI Lobby(StandInServer server, string role, int contestExp = 0)
	{
		StandInServer.Boot();
		server.Connect();
		StandInServer.SetRole(new JSONObject("{\"roleBase\": {\"roleID\": 31, \"name\": \"a\"}" + role + "}"));
		PlayerModule.Instance.loginInfo.contestExp = contestExp;
		StandInServer.MainScene();
		UIManager.Instance.OpenMutexUI(true, EnumUIType.theMainUI);
		MainUI main = UIManager.Instance.GetUI<MainUI>(EnumUIType.theMainUI);
		Assert.True(StandInServer.RunFrames(() => main.toggle_FunctionList[2].value && Header()?.LblName.text == "a"));
		return main;
	}

	/// <summary>The header on the lobby's centre panel.</summary>
	static RoleInfoItem Header()
	{
		return Object.FindObjectOfType<FightPanelUI>()?.gameObject.GetComponentInChildren<RoleInfoItem>();
	}

	/// <summary>
	/// Lobby navigation: the room toggle centres the room list, which asks for the rooms; an unread
	/// friend message and an unclaimed ranked reward show their red dots (a timed reward only once due, in any time
	/// zone); GameResultRoleInfo shows "+500"
	/// on the header and then the new coin.
	/// </summary>
	[Fact]
	public void TogglesCentrePanelsRedDotsShowAndTheHeaderCoinUpdates()
	{
		using (StandInServer server = new StandInServer("{}"))
		{
			MainUI main = Lobby(server, ", \"roleGame\": {\"coin\": \"100\"}");
			try
			{
				StandInServer.Click(main.toggle_FunctionList[1]);
				server.Received("{\"t\":3014}");
				Assert.Equal(190, main.toggle_FunctionList[1].GetComponent<BoxCollider>().size.x);

				server.Received("{\"action\":9,\"id\":0,\"t\":8000}");
				StandInServer.Handle(MessageID.Friend, "{\"action\": 9, \"msgs\": []}");
				Assert.False(main.objPendingFriend.activeSelf);
				StandInServer.Handle(MessageID.FriendPush, "{\"action\": 5, \"from\": 32, \"msg\": \"hi\"}");
				Assert.True(main.objPendingFriend.activeSelf);

				Assert.False(main.objPendingCompete.activeSelf);
				StandInServer.Handle(MessageID.CompeteInfo, "{\"roleContest\": {\"roleID\": 31, \"level\": 60001}}");
				Assert.True(main.objPendingCompete.activeSelf);
				// on a device east of UTC the claimed level's timed reward is not due before its 600 s
				string zone = System.Environment.GetEnvironmentVariable("TZ");
				System.Environment.SetEnvironmentVariable("TZ", "Asia/Shanghai");
				System.TimeZoneInfo.ClearCachedData();
				try
				{
					StandInServer.Handle(MessageID.CompeteInfo, "{\"roleContest\": {\"roleID\": 31, \"level\": 60001, \"levelReward\": [60001], \"isReward\": 1, \"rewardTime\": 600}}");
					Assert.False(main.objPendingCompete.activeSelf);
				}
				finally
				{
					System.Environment.SetEnvironmentVariable("TZ", zone);
					System.TimeZoneInfo.ClearCachedData();
				}

				RoleInfoItem header = Header();
				Assert.Equal("100", header.LabCoin.text);
				StandInServer.Handle(MessageID.GameResultRoleInfo, "{\"roleGame\": {\"coin\": \"600\"}}");
				Assert.Equal("+500", header.LabTwCoin.text);
				Assert.Equal("100", header.LabCoin.text);
				Assert.True(StandInServer.RunFrames(() => header.LabCoin.text == "600"));
				Assert.False(header.TweenPlayCoin.gameObject.activeSelf);
			}
			finally
			{
				Singleton<GameNet>.Instance.Close();
			}
		}
	}

	/// <summary>
	/// Ranked: below contest_exp the compete panel is locked with its open level and asks nothing;
	/// once a game's exp reaches it, centring sends CompeteInfo and shows the level; the level reward sends
	/// CompeteReward {type:1}; the timed reward is refused while its timer runs, which a second info does not speed up.
	/// </summary>
	[Fact]
	public void RankedUnlocksShowsTheLevelAndClaimsTheLevelReward()
	{
		const string contest = "\"roleContest\": {\"roleID\": 31, \"level\": 60002, \"rewardMaxNum\": 3, \"rewardTime\": 600";
		using (StandInServer server = new StandInServer("{\"1011\": [{\"t\": 1011, " + contest + "}}],"
			+ " \"9001\": [{\"t\": 9001, \"isUp\": 1, " + contest + ", \"levelReward\": [60002]}}]}"))
		{
			MainUI main = Lobby(server, ", \"roleGame\": {\"exp\": 0}", 300);
			try
			{
				CompeteUI compete = Object.FindObjectOfType<CompeteUI>();
				StandInServer.Click(main.toggle_FunctionList[0]);
				Assert.True(compete.ObjLock.activeSelf);
				Assert.False(compete.ObjNormal.activeSelf);
				Assert.Equal("等级到达3级后开启竞赛。", compete.LabOpenLevel.text);
				Assert.DoesNotContain(server.Output, line => line.Contains("\"t\":1011"));

				StandInServer.Handle(MessageID.GameResultRoleInfo, "{\"roleGame\": {\"exp\": 300}}");
				StandInServer.Click(main.toggle_FunctionList[2]);
				StandInServer.Click(main.toggle_FunctionList[0]);
				server.Received("{\"t\":1011}");
				Assert.True(StandInServer.RunFrames(() => compete.LabGrade.text == "白银"));
				Assert.True(compete.ObjNormal.activeSelf);
				Assert.True(compete.ObjTimeCurrent.activeSelf);
				// The info again (e.g. centring again) keeps one countdown: a tick takes one second.
				StandInServer.Handle(MessageID.CompeteInfo, "{" + contest + "}}");
				Singleton<MessageController>.Instance.SendNotification("gametimecount_onesecond", this);
				string left = compete.LabTime.text;
				Singleton<MessageController>.Instance.SendNotification("gametimecount_onesecond", this);
				Assert.Equal(System.TimeSpan.Parse(left).Add(System.TimeSpan.FromSeconds(-1)), System.TimeSpan.Parse(compete.LabTime.text));

				CompeteRewardItem reward = compete.GridCurrentRewardNode.gameObject.GetComponentInChildren<CompeteRewardItem>();
				StandInServer.Click(reward.ObjEvent);
				server.Received("{\"type\":1,\"t\":9001}");
				Assert.True(StandInServer.RunFrames(() => reward.ObjRewardState.activeSelf));
				Assert.Equal("领取成功", StandInServer.Tip());

				StandInServer.Click(compete.ObjEventTimeReward.transform);
				Assert.Equal("未到领取奖励时间", StandInServer.Tip());
				Assert.DoesNotContain(server.Output, line => line.Contains("\"type\":2"));
			}
			finally
			{
				Singleton<GameNet>.Instance.Close();
			}
		}
	}

	/// <summary>
	/// Game records and review: the profile's record button sends GameHistory and lists the games
	/// newest first; a row's detail opens the result screen, whose review shows that game's days: the sheriff
	/// elected, then the badge passed on the same day.
	/// </summary>
	[Fact]
	public void RecordsListNewestFirstAndTheReviewShowsTheDays()
	{
		const string identities = "\"identitys\": [{\"identity\": 1, \"index\": 1, \"roleBase\": {\"roleID\": 31, \"name\": \"a\"}},"
			+ " {\"identity\": 2, \"index\": 2, \"roleBase\": {\"roleID\": 32, \"name\": \"b\"}}]";
		using (StandInServer server = new StandInServer("{\"1005\": [{\"t\": 1005, \"roleBase\": {\"roleID\": 31, \"name\": \"a\", \"figure\": 1100000}, \"roleSocial\": {\"roleID\": 31, \"area\": 1, \"zodiac\": 1}}],"
			+ " \"6000\": [{\"t\": 6000, \"roleHistorys\": [{\"historyID\": 1, \"gameResult\": 2, \"gameHistoryID\": 11, \"reduceCoin\": 5},"
			+ " {\"historyID\": 2, \"gameResult\": 1, \"gameHistoryID\": 12, \"addCoin\": 10}],"
			+ " \"gameHistorys\": [{\"historyID\": 11, \"startTime\": \"100\", \"endTime\": \"1000\", " + identities + ", \"records\": []},"
			+ " {\"historyID\": 12, \"startTime\": \"1100\", \"endTime\": \"2000\", " + identities + ", \"records\": [{\"day\": 2, \"dieList\": [1]}, {\"day\": 1, \"electors\": [1, 2], \"copTitle\": [1, 2]}]}]}]}"))
		{
			Lobby(server, "");
			try
			{
				StandInServer.Click(Header().TexPlayerIcon);
				server.Received("{\"target\":31,\"t\":1005}");
				RoleDetailSocialUI social = Object.FindObjectOfType<RoleDetailSocialUI>();
				Assert.True(StandInServer.RunFrames(() => social.LabName.text == "a"));
				StandInServer.Click(social.BtnRecord);
				server.Received("{\"t\":6000}");
				GameRecordUI records = UIManager.Instance.GetUI<GameRecordUI>(EnumUIType.theGameRecordUI);
				Assert.True(StandInServer.RunFrames(() => records.Grid.GetComponentsInChildren<GameRecordItem>().Length == 2));
				GameRecordItem[] rows = records.Grid.GetComponentsInChildren<GameRecordItem>();
				Assert.Equal(new[] { "+10", "-5" }, rows.Select(row => row.LabAddCoin.text).ToArray());

				StandInServer.Click(rows[0].BtnDetail);
				BattleResultUI result = UIManager.Instance.GetUI<BattleResultUI>(EnumUIType.theBattleResultUI);
				Assert.Equal("10", result.LabCoin.text);
				StandInServer.Click(result.BtnReview);
				GameRecordReviewUI review = UIManager.Instance.GetUI<GameRecordReviewUI>(EnumUIType.theGameRecordReviewUI);
				Assert.Equal(new[] { "首夜", "竞选警长", "第1天-白天", "第2天-晚上", "第2天-白天" },
					review.Grid.GetComponentsInChildren<GRReviewGroup>().Select(group => group.LabTitle.text).ToArray());
				GRReviewGroupInfoItem[] infos = review.Grid.GetComponentsInChildren<GRReviewGroupInfoItem>();
				Assert.Equal(new[] { "1号a", "2号b" }, new[] { "当选警长", "成为警长" }
					.Select(param => infos.Single(info => info.LabParam.text == param).LabName.text.Split('[')[0]).ToArray());
			}
			finally
			{
				Singleton<GameNet>.Instance.Close();
			}
		}
	}

	/// <summary>Game record detail: a villager's lost game shows the villagers lost and the werewolves won.</summary>
	[Fact]
	public void RecordDetailShowsTheWinningAndTheLosingCamp()
	{
		StandInServer.Boot();
		StandInServer.SetRole(new JSONObject("{\"roleBase\": {\"roleID\": 31, \"name\": \"a\"}}"));
		ModuleManager.Instance.GetModule<GameRecordModule>().ProcessMsgRecord(new JSONObject("{\"roleHistorys\": [{\"historyID\": 1, \"gameResult\": 2, \"gameHistoryID\": 11, \"roleID\": 31}],"
			+ " \"gameHistorys\": [{\"historyID\": 11, \"startTime\": \"100\", \"endTime\": \"1000\", \"identitys\": [{\"identity\": 1, \"index\": 1, \"roleBase\": {\"roleID\": 31}},"
			+ " {\"identity\": 2, \"index\": 2, \"roleBase\": {\"roleID\": 32}}]}]}"));
		GameObject view = new GameObject("GameRecordDetail");
		view.SetActive(false);
		GameRecordDetailUI detail = view.AddComponent<GameRecordDetailUI>();
		detail.BtnClose = new GameObject("BtnClose").AddComponent<UIButton>();
		detail.BtnReview = new GameObject("BtnReview").AddComponent<UIButton>();
		detail.ObjCampNode = new GameObject("ObjCampNode");
		detail.ObjLine = new GameObject("ObjLine");
		view.SetActive(true);
		detail.SetUIWhenOpening(ModuleManager.Instance.GetModule<GameRecordModule>().GetRoleHistory(1));
		PlayerLoop.Frame(0.02f);
		Assert.Equal(new[] { "村民方失败", "狼人方胜利" },
			detail.ObjCampNode.GetComponentsInChildren<GameRecordCamp>().Select(camp => camp.LabCampName.text + camp.LabResult.text).ToArray());
	}
}
