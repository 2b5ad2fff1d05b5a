using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class NetworkTests
{
	/// <summary>The stand-in server's folder, found walking up from the test's folder.</summary>
	static string ServerDir()
	{
		for (string dir = AppContext.BaseDirectory; dir != null; dir = Path.GetDirectoryName(dir))
			if (File.Exists(Path.Combine(dir, "stubs", "GameServer", "server.js")))
				return Path.Combine(dir, "stubs", "GameServer");
		throw new DirectoryNotFoundException("stubs/GameServer");
	}

	/// <summary>The game object as the boot scene holds it (host/Program.Boot).</summary>
	static void Boot()
	{
		GameObject uiRoot = new GameObject("UI Root");
		GameObject.DontDestroyOnLoad(uiRoot);
		GameObject camera = new GameObject("Camera");
		camera.transform.parent = uiRoot.transform;
		camera.AddComponent<Camera>();
		camera.AddComponent<Blur>();
		GameObject upBlur = new GameObject("CameraUpBlur");
		upBlur.transform.parent = uiRoot.transform;
		upBlur.AddComponent<Camera>();
		GameObject game = new GameObject("Game");
		game.SetActive(false);
		Game script = game.AddComponent<Game>();
		script.mainUICamera = camera.AddComponent<UICamera>();
		script.uiCameraUpBlur = upBlur.AddComponent<UICamera>();
		upBlur.SetActive(false);
		script.version = "1.0.0";
		game.SetActive(true);
		PlayerLoop.Frame(0.02f);
	}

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

	static bool RunFrames(Func<bool> until)
	{
		Stopwatch clock = Stopwatch.StartNew();
		while (!until() && clock.Elapsed.TotalSeconds < 5)
		{
			PlayerLoop.Frame(0.02f);
			Thread.Sleep(20);
		}
		return until();
	}

	[Fact]
	public void LoginReplyFromTheServerReachesHandleLogin()
	{
		PlayerLoop.Reset();
		Boot();
		string server = ServerDir();
		string replies = Path.GetTempFileName();
		// An unmapped t first: it is dropped and the login reply after it is still handled.
		File.WriteAllText(replies, "{\"1001\": [{\"t\": 99999}, {\"t\": 1001, \"account\": {\"accountID\": 4242, \"status\": 1, \"roleID\": 77},"
			+ " \"roleBase\": {\"roleID\": 77, \"name\": \"wolf\"}}]}");
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		List<string> output = new List<string>();
		System.Diagnostics.Process node = new System.Diagnostics.Process { StartInfo = new ProcessStartInfo("node") { RedirectStandardOutput = true, UseShellExecute = false } };
		node.StartInfo.ArgumentList.Add(Path.Combine(server, "server.js"));
		node.StartInfo.ArgumentList.Add(replies);
		node.StartInfo.ArgumentList.Add(port.ToString());
		node.OutputDataReceived += (sender, e) => { if (e.Data != null) lock (output) output.Add(e.Data); };
		node.Start();
		node.BeginOutputReadLine();
		TextWriter console = CaptureLog();
		try
		{
			Assert.True(RunFrames(() => { lock (output) return output.Count > 0; }), "the stand-in server did not start");

			PlayerModule player = ModuleManager.Instance.GetModule<PlayerModule>();
			player.loginInfo = new LoginInfo();
			player.loginInfo.Parse(MiniJson.Json.Deserialize(File.ReadAllText(Path.Combine(server, "config.json"))) as Dictionary<string, object>);
			Singleton<GameNet>.Instance.OnInit();
			Singleton<GameNet>.Instance.Connect("ws://" + player.loginInfo.serverInfoList[0].gameServerIP + ":" + port + "/socket.io/?EIO=4&transport=websocket");
			Assert.True(RunFrames(() => Singleton<GameNet>.Instance.IsConnected), "no connection");

			JSONObject json = new JSONObject();
			json.AddField("username", "wolf");
			json.AddField("password", "pw");
			Singleton<GameNet>.Instance.Send(MessageID.Login, json);

			Assert.True(RunFrames(() => player.Account != null && player.Account.AccountId == 4242), "no login reply");
			Assert.Equal(77, player.Account.RoleID);
			Assert.Equal("wolf", player.Role.Name);
			Assert.Contains("没有处理的消息 t = 99999", Log());
			lock (output)
				Assert.Contains("recv msg {\"username\":\"wolf\",\"password\":\"pw\",\"t\":1001}", output);
		}
		finally
		{
			Console.SetOut(console);
			Singleton<GameNet>.Instance.Close();
			node.Kill();
			node.WaitForExit();
			File.Delete(replies);
		}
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
		Console.SetOut(console);
		Assert.Contains("网络没有连接", Log());
		Assert.False(Singleton<GameNet>.Instance.IsConnected);
		Singleton<GameNet>.Instance.Close();
	}
}
