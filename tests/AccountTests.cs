using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;
using static StandInServer;

public class AccountTests : IDisposable
{
	const string Login = "\"1001\": [{\"t\": 1001, \"account\": {\"roleID\": 31}, \"roleBase\": {\"roleID\": 31, \"name\": \"a\"}, \"roleGame\": {\"coin\": \"2000\"}}]";
	readonly IWebProxy proxy = WebRequest.DefaultWebProxy;
	readonly string prefs = Application.persistentDataPath;
	readonly string dir = Directory.CreateTempSubdirectory().FullName;

	public AccountTests()
	{
		Application.SetPersistentDataPath(dir);
	}

	public void Dispose()
	{
		Singleton<GameNet>.Instance.Close();
		WebRequest.DefaultWebProxy = proxy;
		Application.SetPersistentDataPath(prefs);
		Directory.Delete(dir, true);
	}

	/// <summary>As the start: the config through the proxy opens Panel_account; the socket then goes to this server.</summary>
	static RegisterUI Start(StandInServer server)
	{
		PlayerLoop.Reset();
		WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + server.Port);
		Program.Boot();
		RegisterUI account = Opened<RegisterUI>();
		server.Connect();
		// Half a second after connecting, RegisterUI fills the inputs with the saved account.
		for (int i = 0; i < 30; i++)
			PlayerLoop.Frame(0.02f);
		return account;
	}

	/// <summary>Opens the account box with BtnLogin or BtnRegister, types u / p and presses OK.</summary>
	static void Submit(RegisterUI account, UIButton button)
	{
		Click(button);
		account.IpUsername.value = "u";
		account.IpPassword.value = "p";
		Click(account.BtnOK);
	}

	static NewLoginUI LogIn(StandInServer server)
	{
		RegisterUI account = Start(server);
		Submit(account, account.BtnLogin);
		return Opened<NewLoginUI>();
	}

	static string[] Received(StandInServer server, int t)
	{
		return server.Output.FindAll(line => line.StartsWith("recv msg") && line.EndsWith("\"t\":" + t + "}")).ToArray();
	}

	/// <summary>The control once it is there; a screen once it is Ready, its data loaded.</summary>
	static T Opened<T>() where T : Component
	{
		Assert.True(RunFrames(() => GameObject.FindObjectOfType<T>() is T c && (!(c is BaseUI ui) || ui.State == EnumObjectState.Ready)), typeof(T).Name);
		return GameObject.FindObjectOfType<T>();
	}

	/// <summary>Logged in through the account box, then Play: the lobby's Panel_Fight, its header showing the name.</summary>
	static FightPanelUI Lobby(StandInServer server)
	{
		Click(LogIn(server).BtnPlay);
		Assert.True(RunFrames(() => GameObject.FindObjectOfType<RoleInfoItem>()?.LblName.text == "a"));
		return Opened<FightPanelUI>();
	}

	/// <summary>Register: the account box under BtnRegister sends Register 1000, whose reply opens Panel_login.</summary>
	[Fact]
	public void RegisterSendsTheAccountAndOpensTheLoginScreen()
	{
		using (StandInServer server = new StandInServer("{\"1000\": [{\"t\": 1000, \"account\": {\"roleID\": 0}}]}"))
		{
			RegisterUI account = Start(server);
			Submit(account, account.BtnRegister);
			Opened<NewLoginUI>();
			server.Received("{\"username\":\"u\",\"password\":\"p\",\"t\":1000}");
		}
	}

	/// <summary>Force login: error 4044 asks to force it; OK sends ForceLogin 1003 and enters the lobby. A pushed
	/// ForceLogin without isUp logs out, and its OK goes back to Panel_account.</summary>
	[Fact]
	public void ErrorCode4044OffersAForceLoginAndTheLogoutPushGoesBack()
	{
		using (StandInServer server = new StandInServer("{\"1001\": [{\"t\": -1, \"code\": 4044}], \"1003\": [{\"t\": 1003, \"isUp\": 1, \"account\": {\"roleID\": 31}, \"roleBase\": {\"roleID\": 31, \"name\": \"a\"}}]}"))
		{
			RegisterUI account = Start(server);
			Submit(account, account.BtnLogin);
			MessageBox box = Opened<MessageBox>();
			Assert.Equal("您已登录，是否强制登陆", box.label_Text.text);
			Click(box.button_Confire);
			Opened<FightPanelUI>();
			server.Received("{\"username\":\"u\",\"password\":\"p\",\"t\":1003}");

			Handle(MessageID.ForceLogin, "{\"t\": 1003}");
			box = Opened<MessageBox>();
			Assert.Equal("您已被登出游戏，点击退出", box.label_Text.text);
			Assert.False(Singleton<GameNet>.Instance.IsConnected);
			Click(box.button_Confire);
			Opened<RegisterUI>();
		}
	}

	/// <summary>QQ login: BtnLoginQQ signs in through ShareSDK and sends LoginPlatform 1006 {pf,uid}; the
	/// returned account logs in with Login 1001 and opens Panel_login.</summary>
	[Fact]
	public void QQLoginSendsThePlatformUserThenLogsInWithTheReturnedAccount()
	{
		using (StandInServer server = new StandInServer("{\"1006\": [{\"t\": 1006, \"account\": {\"username\": \"qq1\", \"password\": \"x\"}}], " + Login + "}"))
		{
			Start(server);
			Click(GameObject.FindObjectOfType<AccountPlatform>().BtnLoginQQ);
			Opened<NewLoginUI>();
			server.Received("{\"pf\":\"qq\",\"uid\":\"standin_qq\",\"t\":1006}");
			server.Received("{\"username\":\"qq1\",\"password\":\"x\",\"t\":1001}");
		}
	}

	/// <summary>Create the character: a new account's Play opens Panel_createRole, which asks RandomName 1010 and
	/// shows "小正太N"; an empty name is refused, and BtnCreate sends CreateRole 1002 {sex,nickname,figure}.</summary>
	[Fact]
	public void CreateRoleTakesTheRandomNameAndRefusesAnEmptyOne()
	{
		using (StandInServer server = new StandInServer("{\"1001\": [{\"t\": 1001, \"account\": {\"roleID\": 0}}], \"1010\": [{\"t\": 1010, \"isUp\": 1, \"roleNumber\": 7}]}"))
		{
			Click(LogIn(server).BtnPlay);
			CreateRoleUI create = Opened<CreateRoleUI>();
			Assert.True(RunFrames(() => create.IpName.value == "小正太7"));

			create.IpName.value = " ";
			Click(create.BtnCreate);
			Assert.Equal("未输入名称", Opened<MessageTips>().label_Text.text);
			create.IpName.value = "b";
			Click(create.BtnCreate);
			Assert.True(RunFrames(() => Received(server, 1002).Length > 0));
			Assert.Equal(new[] { "recv msg {\"sex\":1,\"nickname\":\"b\",\"figure\":1100001,\"t\":1002}" }, Received(server, 1002));
		}
	}

	/// <summary>Profile: the header icon asks RoleInfo 1005 and shows the mood; OK with the mood unchanged sends
	/// nothing, a new mood sends SocialInfo 1004 {action:1,mood}, and the reply shows.</summary>
	[Fact]
	public void ProfileShowsTheMoodAndSendsOnlyAChangedOne()
	{
		using (StandInServer server = new StandInServer("{" + Login + ", \"1005\": [{\"t\": 1005, \"roleBase\": {\"roleID\": 31, \"figure\": 1100000}, "
			+ "\"roleSocial\": {\"roleID\": 31, \"mood\": \"hi\"}}], \"1004\": [{\"t\": 1004, \"action\": 1, \"roleSocial\": {\"roleID\": 31, \"age\": 30, \"mood\": \"new\"}}]}"))
		{
			Lobby(server);
			Click(GameObject.FindObjectOfType<RoleInfoItem>().TexPlayerIcon);
			RoleDetailSocialUI social = Opened<RoleDetailSocialUI>();
			Assert.True(RunFrames(() => social.InputMood.value == "hi"));
			server.Received("{\"target\":31,\"t\":1005}");

			Click(social.BtnMood);
			Click(social.BtnMoodOk);
			Click(social.BtnMood);
			social.InputMood.value = "new";
			Click(social.BtnMoodOk);
			Assert.True(RunFrames(() => social.LabAge.text == "30"));
			Assert.Equal(new[] { "recv msg {\"action\":1,\"mood\":\"new\",\"t\":1004}" }, Received(server, 1004));
		}
	}

	/// <summary>Profile: the game page shows the games played, wins plus losses.</summary>
	[Fact]
	public void ProfileGamePageCountsTheGamesPlayed()
	{
		PlayerLoop.Reset();
		RoleDetailGameUI page = new GameObject("RoleDetailGame").AddComponent<RoleDetailGameUI>();
		page.LabExp = new GameObject("LabExp").AddComponent<UILabel>();
		page.LabPlayNumber = new GameObject("LabPlayNumber").AddComponent<UILabel>();
		page.LabWin = new GameObject("LabWin").AddComponent<UILabel>();
		page.LabLose = new GameObject("LabLose").AddComponent<UILabel>();
		page.InpName = new GameObject("InpName").AddComponent<UIInput>();
		page.SetItemData(new RoleInfo(new JSONObject("{\"roleGame\": {\"win\": 3, \"lose\": 2}}")));
		Assert.Equal(new[] { "5", "3", "2" }, new[] { page.LabPlayNumber.text, page.LabWin.text, page.LabLose.text });
	}

	/// <summary>Settings: the sliders and popups go to PlayerPrefs, and a match then asks for 12 players; Apply
	/// sends AutoRefuseFriend 8002 only when the toggle changed, and the reply's onf shows it checked next time.</summary>
	[Fact]
	public void SettingsAreKeptAndAutoRefuseIsSentOnlyWhenChanged()
	{
		using (StandInServer server = new StandInServer("{" + Login + ", \"8002\": [{\"t\": 8002, \"isUp\": 1, \"onf\": 1}]}"))
		{
			FightPanelUI fight = Lobby(server);
			Click(fight.button_Setting);
			Click(Opened<SettingUI>().BtnApply);
			Assert.True(RunFrames(() => GameObject.FindObjectOfType<SettingUI>() == null));
			Click(fight.button_Setting);
			SettingUI setting = Opened<SettingUI>();
			setting.SliderMusic.value = 0.5f;
			setting.SliderSound.value = 0.25f;
			setting.SliderQuality.value = 0f;
			setting.PopMatchType.value = "十二人局";
			setting.PopDubs.value = "女性配音";
			Click(setting.BtnAutoAgree);
			Click(setting.BtnApply);
			Assert.True(RunFrames(() => Singleton<SettingManager>.Instance.AutoRefuseFriend));
			Assert.Equal(new[] { "0.5", "0.25", "0", "12", "1" }, new[] { "Music", "Sound", "GameQuality", "MacthType", "SystemAudioType" }.Select(PlayerPrefs.GetString));
			Click(fight.button_Fight);
			Assert.True(RunFrames(() => server.Output.Contains("recv msg {\"qt\":12,\"t\":3000}")));
			Assert.Equal(new[] { "recv msg {\"t\":8002}" }, Received(server, 8002));

			Click(fight.button_Setting);
			Assert.True(RunFrames(() => GameObject.FindObjectOfType<SettingUI>()?.ObjAuto.activeSelf == true));
		}
	}

	/// <summary>Switch account: Panel_login's BtnSwitch sends QuitLogin 1007, whose reply goes back to Panel_account.</summary>
	[Fact]
	public void SwitchAccountSendsQuitLoginAndReturnsToTheAccountScreen()
	{
		using (StandInServer server = new StandInServer("{" + Login + ", \"1007\": [{\"t\": 1007, \"isUp\": 1}]}"))
		{
			Click(LogIn(server).BtnSwitch);
			Opened<RegisterUI>();
			server.Received("{\"t\":1007}");
		}
	}

	/// <summary>Notices: the two notices the start fetched show on Panel_Notice, newest nid first; after
	/// NoticeManager.Release a new fetch fills the list again.</summary>
	[Fact]
	public void NoticesShowNewestFirst()
	{
		using (StandInServer server = new StandInServer("{" + Login + "}"))
		{
			FightPanelUI fight = Lobby(server);
			NoticeManager.Release();
			NoticeManager.Instance.SendGetNotice();
			Assert.True(RunFrames(() => NoticeManager.Instance.noticeDataList.Count == 2));
			Click(fight.button_Notice);
			NoticeUI notice = Opened<NoticeUI>();
			Assert.True(RunFrames(() => notice.grid.transform.childCount == 2));
			Assert.Equal(new[] { "维护公告", "欢迎" }, notice.grid.GetComponentsInChildren<NoticeItem>().Select(item => item.label_title.text));
		}
	}

	/// <summary>Share and quit: sharing keeps the saved account; a phone's share before any QQ/WeChat
	/// login reaches ShareSDK; in the start, Escape asks "是否退出游戏" and its OK ends the game, which kills its process.</summary>
	[Fact]
	public void SharingKeepsTheSavedAccountAndEscapeQuits()
	{
		using (StandInServer server = new StandInServer("{" + Login + "}"))
		{
			FightPanelUI fight = Lobby(server);
			new ShareSDKManager().ShareGame(new ShareObject());
			Assert.Equal("u", PlayerPrefs.GetString("UserName"));
			Click(fight.BtnShareGame);
			Assert.Equal("u p", PlayerPrefs.GetString("UserName") + " " + PlayerPrefs.GetString("Password"));

			ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
			start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Host.dll"));
			start.Environment["http_proxy"] = "http://127.0.0.1:" + server.Port;
			start.Environment["no_proxy"] = "127.0.0.1";
			start.Environment["XDG_DATA_HOME"] = dir;
			using (System.Diagnostics.Process host = System.Diagnostics.Process.Start(start))
			{
				Task<string> output = host.StandardOutput.ReadToEndAsync();
				host.StandardInput.Write("wait 2\nkey Escape\nwait 1\nshow\nclick Panel_window/button_Confire\n");
				host.StandardInput.Flush();
				Assert.True(host.WaitForExit(20000));
				Assert.Contains("label_Text  \"是否退出游戏\"", output.Result);
			}
		}
	}
}
