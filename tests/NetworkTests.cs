using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class NetworkTests
{
	/// <summary>
	/// Null until CaptureLog first runs, so Log must not be called before it.
	/// </summary>
	static StringWriter log;

	/// <summary>Debug.Log writes to the console: collects what is written until it is restored.</summary>
	static TextWriter CaptureLog()
	{
		TextWriter console = Console.Out;
		log = new StringWriter();
		Console.SetOut(log);
		return console;
	}

	/// <summary>Console.SetOut wraps the writer in one that locks itself on each write.</summary>
	static string Log()
	{
		lock (Console.Out)
			return log.ToString();
	}

	[Fact]
	public void LoginReplyFromTheServerReachesHandleLogin()
	{
		PlayerLoop.Reset();
		Program.Boot();
		PlayerLoop.Frame(0.02f);
		// An unmapped t first: it is dropped and the login reply after it is still handled.
		StandInServer server = new StandInServer("{\"1001\": [{\"t\": 99999}, {\"t\": 1001, \"account\": {\"accountID\": 4242, \"status\": 1, \"roleID\": 77},"
			+ " \"roleBase\": {\"roleID\": 77, \"name\": \"wolf\"}}]}");
		int port = server.Port;
		// Capture begins before connecting, so output from connecting and from handling replies,
		// including the unmapped t, is collected.
		TextWriter console = CaptureLog();
		try
		{
			PlayerModule player = ModuleManager.Instance.GetModule<PlayerModule>();
			player.loginInfo = new LoginInfo();
			player.loginInfo.Parse(MiniJson.Json.Deserialize(File.ReadAllText(Path.Combine(StandInServer.Dir(), "config.json"))) as Dictionary<string, object>);
			Singleton<GameNet>.Instance.OnInit();
			Singleton<GameNet>.Instance.Connect("ws://" + player.loginInfo.serverInfoList[0].gameServerIP + ":" + port + "/socket.io/?EIO=4&transport=websocket");
			Assert.True(StandInServer.RunFrames(() => Singleton<GameNet>.Instance.IsConnected), "no connection");

			JSONObject json = new JSONObject();
			json.AddField("username", "wolf");
			json.AddField("password", "pw");
			Singleton<GameNet>.Instance.Send(MessageID.Login, json);

			Assert.True(StandInServer.RunFrames(() => player.Account != null && player.Account.AccountId == 4242), "no login reply");
			Assert.Equal(77, player.Account.RoleID);
			Assert.Equal("wolf", player.Role.Name);
			Assert.Contains("没有处理的消息 t = 99999", Log());
			// The server keys its reply under "1001", the same t the client appends after the
			// username and password fields.
			server.Received("{\"username\":\"wolf\",\"password\":\"pw\",\"t\":1001}");
		}
		finally
		{
			// The console is restored before closing, so the Close and Dispose output stays out of
			// the captured log.
			Console.SetOut(console);
			Singleton<GameNet>.Instance.Close();
			server.Dispose();
		}
	}

	/// <summary>Two HTTP requests queued before the client thread takes one: both are handed on.</summary>
	[Fact]
	public void TwoQueuedRequestsAreBothTaken()
	{
		BlockingQueue<string> queue = new BlockingQueue<string>();
		queue.Submit("config");
		queue.Submit("notices");
		Assert.Equal("config", queue.GetItem());
		// Taken on another thread with a 2000 ms wait, so a missing second item fails the
		// assertion instead of blocking the test.
		System.Threading.Tasks.Task<string> second = System.Threading.Tasks.Task.Run(() => queue.GetItem());
		Assert.True(second.Wait(2000));
		Assert.Equal("notices", second.Result);
	}

	[Fact]
	public void SendBeforeConnectingOnlyLogs()
	{
		PlayerLoop.Reset();
		Singleton<GameNet>.Instance.OnInit();
		JSONObject json = new JSONObject();
		json.AddField("username", "wolf");
		TextWriter console = CaptureLog();
		Singleton<GameNet>.Instance.Send(MessageID.Login, json);
		// Restored right after Send, but log still holds the captured text for the check below.
		Console.SetOut(console);
		Assert.Contains("网络没有连接", Log());
		Assert.False(Singleton<GameNet>.Instance.IsConnected);
		Singleton<GameNet>.Instance.Close();
	}
}
