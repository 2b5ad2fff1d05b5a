using UnityEngine;
using Xunit;

public class MatchTests
{
	/// <summary>
	/// Quick match: the wait screen opens on the match reply and its cancel asks the server to
	/// cancel, whose qt -1 answer closes it; a match found opens the ready screen, whose button
	/// sends GameReady with the match's rd.
	/// </summary>
	[Fact]
	public void MatchWaitCancelsAndTheReadyScreenSendsGameReady()
	{
		PlayerLoop.Reset();
		Program.Boot();
		PlayerLoop.Frame(0.02f);
		using (StandInServer server = new StandInServer("{\"3000\": [{\"t\": 3000, \"isUp\": 1, \"qt\": -1}]}"))
		{
			server.Connect();
			try
			{
				StandInServer.Handle(MessageID.MatchGame, "{\"isUp\": 1, \"banTime\": 0, \"qt\": 9}");
				MatchWaitUI wait = UIManager.Instance.GetUI<MatchWaitUI>(EnumUIType.theMatchWaitUI);
				UICamera.Notify(wait.BtnCancel.gameObject, "OnClick", null);
				Assert.True(StandInServer.RunFrames(() => wait == null));
				server.Received("{\"qt\":-1,\"t\":3000}");

				StandInServer.SetRole(new JSONObject("{\"roleBase\": {\"roleID\": 31, \"name\": \"a\"}}"));
				StandInServer.Handle(MessageID.MatchSuccess, "{\"rd\": 5, \"type\": 9, \"roles\": [{\"index\": 1, \"roleBase\": {\"roleID\": 31, \"name\": \"a\"}}]}");
				GameReadyUI ready = UIManager.Instance.GetUI<GameReadyUI>(EnumUIType.theGameReadyUI);
				UICamera.Notify(ready.BtnReady.gameObject, "OnClick", null);
				Assert.True(StandInServer.RunFrames(() => server.Output.Contains("recv msg {\"rd\":5,\"t\":3001}")));
			}
			finally
			{
				Singleton<GameNet>.Instance.Close();
			}
		}
	}

	/// <summary>
	/// Game over: the result screen shows the winning camp, time, coins, experience and the
	/// players with their revealed identities.
	/// </summary>
	[Fact]
	public void GameResultOpensTheResultScreen()
	{
		PlayerLoop.Reset();
		Program.Boot();
		PlayerLoop.Frame(0.02f);
		SceneLogicManager.Instance.ChangeScene((int)EnumSceneID.MainScene, false);
		PlayerLoop.Frame(0.02f);
		PlayerLoop.Frame(0.02f);
		StandInServer.SetRole(new JSONObject("{\"roleBase\": {\"roleID\": 31, \"name\": \"a\"}}"));
		StandInServer.Handle(MessageID.GameBegin, "{\"identity\": 1, \"roomID\": 5, \"roomRoles\": [{\"index\": 1, \"roleBase\": {\"roleID\": 31, \"name\": \"a\"}},"
			+ " {\"index\": 2, \"roleBase\": {\"roleID\": 32, \"name\": \"b\"}}]}");

		StandInServer.Handle(MessageID.GameResult, "{\"result\": 1, \"time\": 300, \"addCoin\": 10, \"addExp\": 5, \"role01\": [1], \"role02\": [2]}");

		BattleResultUI result = UIManager.Instance.GetUI<BattleResultUI>(EnumUIType.theBattleResultUI);
		Assert.Equal("10", result.LabCoin.text);
		Assert.Equal("5", result.LabExp.text);
		Assert.Equal("1 a 村民\n2 b 狼人\n", result.LabPlayers.text);
	}

	/// <summary>
	/// Staying connected: entering the game starts the heartbeat, which sends the role id
	/// at once and every heart_beat seconds.
	/// </summary>
	[Fact]
	public void EnteringTheGameStartsTheHeartbeat()
	{
		PlayerLoop.Reset();
		Program.Boot();
		PlayerLoop.Frame(0.02f);
		using (StandInServer server = new StandInServer("{}"))
		{
			server.Connect();
			try
			{
				StandInServer.SetRole(new JSONObject("{\"roleBase\": {\"roleID\": 31, \"name\": \"a\"}}"));
				ModuleManager.Instance.GetModule<PlayerModule>().loginInfo.heartBeat = 1;
				ModuleManager.Instance.GetModule<GameModule>().EnterGame();
				Assert.True(StandInServer.RunFrames(() => server.Output.FindAll(line => line == "recv msg {\"roleID\":31,\"t\":1}").Count == 2));
			}
			finally
			{
				Game.Instance.StopHeartbeat();
				Singleton<GameNet>.Instance.Close();
			}
		}
	}
}
