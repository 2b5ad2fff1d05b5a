using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using SocketIO;
using UnityEngine;
using Xunit;

/// <summary>The stand-in game server (stubs/GameServer) on a free loopback port, for a test's life.</summary>
sealed class StandInServer : IDisposable
{
	public readonly int Port;
	readonly List<string> output = new List<string>();
	readonly System.Diagnostics.Process node;
	readonly string replies;

	public static string Dir()
	{
		for (string dir = AppContext.BaseDirectory; dir != null; dir = Path.GetDirectoryName(dir))
			if (File.Exists(Path.Combine(dir, "stubs", "GameServer", "server.js")))
				return Path.Combine(dir, "stubs", "GameServer");
		throw new DirectoryNotFoundException("stubs/GameServer");
	}

	public StandInServer(string repliesJson)
	{
		replies = Path.GetTempFileName();
		File.WriteAllText(replies, repliesJson);
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		Port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		node = new System.Diagnostics.Process { StartInfo = new ProcessStartInfo("node") { RedirectStandardOutput = true, UseShellExecute = false } };
		node.StartInfo.ArgumentList.Add(Path.Combine(Dir(), "server.js"));
		node.StartInfo.ArgumentList.Add(replies);
		node.StartInfo.ArgumentList.Add(Port.ToString());
		node.OutputDataReceived += (sender, e) => { if (e.Data != null) lock (output) output.Add(e.Data); };
		node.Start();
		node.BeginOutputReadLine();
		if (!RunFrames(() => Output.Count > 0))
			throw new TimeoutException("the stand-in server did not start");
	}

	/// <summary>What the server printed, a line each.</summary>
	public List<string> Output
	{
		get { lock (output) return new List<string>(output); }
	}

	/// <summary>Runs frames in real time until the condition holds, five seconds at most.</summary>
	public static bool RunFrames(Func<bool> until)
	{
		Stopwatch clock = Stopwatch.StartNew();
		while (!until() && clock.Elapsed.TotalSeconds < 5)
		{
			PlayerLoop.Frame(0.02f);
			Thread.Sleep(20);
		}
		return until();
	}

	/// <summary>A new start of the game: the managers that outlive PlayerLoop.Reset hold no modules, no open screens and no listeners.</summary>
	public static void Boot()
	{
		PlayerLoop.Reset();
		ModuleManager.Instance.UnRegisterAllModule();
		Singleton<MessageController>.Instance.RemoveAllNotification();
		UIManager.Release();
		UIPanelManager.Instance.CloseTopUI(EnumUIType.theSuperTipsUI);
		Program.Boot();
		PlayerLoop.Frame(0.02f);
	}

	/// <summary>The main scene loaded, as entering the game loads it.</summary>
	public static void MainScene()
	{
		SceneLogicManager.Instance.ChangeScene((int)EnumSceneID.MainScene, false);
		PlayerLoop.Frame(0.02f);
		PlayerLoop.Frame(0.02f);
	}

	/// <summary>A click on the control, then a frame.</summary>
	public static void Click(Component control)
	{
		UICamera.Notify(control.gameObject, "OnClick", null);
		PlayerLoop.Frame(0.02f);
	}

	/// <summary>The text of the tip on screen.</summary>
	public static string Tip()
	{
		return GameObject.FindObjectOfType<MessageTips>().label_Text.text;
	}

	/// <summary>Asserts that the server receives this message within five seconds.</summary>
	public void Received(string json)
	{
		Assert.True(RunFrames(() => Output.Contains("recv msg " + json)), json);
	}

	/// <summary>A server message handed to its handler as the socket hands it, then two frames.</summary>
	public static void Handle(MessageID id, string json)
	{
		Factory_CreateMessage.Instance.CreateNetMessage(id).HandleMessage(new SocketIOEvent("msg", new JSONObject(json)));
		PlayerLoop.Frame(0.02f);
		PlayerLoop.Frame(0.02f);
	}

	/// <summary>The game's socket connected to this server, as RegisterUI connects it.</summary>
	public void Connect()
	{
		Singleton<GameNet>.Instance.OnInit();
		Singleton<GameNet>.Instance.Connect("ws://127.0.0.1:" + Port + "/socket.io/?EIO=4&transport=websocket");
		Assert.True(StandInServer.RunFrames(() => Singleton<GameNet>.Instance.IsConnected));
	}

	/// <summary>A new start, connected to this server, the player a (role 31) logged in, in the main scene.</summary>
	public void LogIn()
	{
		Boot();
		Connect();
		SetRole(new JSONObject("{\"roleBase\": {\"roleID\": 31, \"name\": \"a\"}}"));
		MainScene();
	}

	/// <summary>The logged-in role, as Login sets it.</summary>
	public static void SetRole(JSONObject roleBase)
	{
		PlayerModule player = ModuleManager.Instance.GetModule<PlayerModule>();
		player.loginInfo = new LoginInfo();
		player.UpdateRoleInfo(roleBase);
	}

	public void Dispose()
	{
		node.Kill();
		node.WaitForExit();
		File.Delete(replies);
	}
}
