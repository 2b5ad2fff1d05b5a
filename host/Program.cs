// The start: does the Unity player's part and no more. It builds what the boot scene holds
// (the Game object with its inspector values, the UI cameras), runs the player loop in real time
// and reads typed commands on standard input, one a line:
//   click <path> | type <path> <text> | key <KeyCode> | wait <seconds> | show | quit
// A path names an object from the UI root, e.g. Panel_account/BtnLogin; Name[k] is the k-th of that name, from 1.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Threading;
using UnityEngine;

public static class Program
{
	public const string Version = "1.0.1";
	const float FrameTime = 1f / 30f;

	static readonly BlockingCollection<string> commands = new BlockingCollection<string>();

	public static int Main(string[] args)
	{
		Console.OutputEncoding = Encoding.UTF8;
		Boot();
		new Thread(() =>
		{
			string line;
			while ((line = Console.In.ReadLine()) != null)
				commands.Add(line);
			commands.CompleteAdding();
		}) { IsBackground = true }.Start();

		Stopwatch clock = Stopwatch.StartNew();
		double waitUntil = 0;
		while (PlayerLoop.Running)
		{
			double start = clock.Elapsed.TotalSeconds;
			PlayerLoop.Frame(FrameTime);
			while (PlayerLoop.Running && clock.Elapsed.TotalSeconds >= waitUntil && commands.TryTake(out string command))
				waitUntil = clock.Elapsed.TotalSeconds + Run(command.Trim());
			if (commands.IsCompleted && clock.Elapsed.TotalSeconds >= waitUntil)
				Application.Quit();
			int rest = (int)((start + FrameTime - clock.Elapsed.TotalSeconds) * 1000);
			if (rest > 0)
				Thread.Sleep(rest);
		}
		// The socket and HTTP threads are foreground threads: end them with the player.
		Environment.Exit(0);
		return 0;
	}

	/// <summary>What the boot scene holds: the UI root with its two cameras, and Game.</summary>
	public static Game Boot()
	{
		GameObject uiRoot = new GameObject("UI Root");
		uiRoot.layer = LayerMask.NameToLayer("UI");
		GameObject.DontDestroyOnLoad(uiRoot);
		UICamera mainUICamera = AddCamera(uiRoot, "Camera");
		mainUICamera.gameObject.AddComponent<Blur>();
		UICamera uiCameraUpBlur = AddCamera(uiRoot, "CameraUpBlur");
		uiCameraUpBlur.gameObject.SetActive(false);

		GameObject gameObject = new GameObject("Game");
		gameObject.SetActive(false);
		gameObject.AddComponent<cn.sharesdk.unity3d.ShareSDK>();
		Game game = gameObject.AddComponent<Game>();
		game.mainUICamera = mainUICamera;
		game.uiCameraUpBlur = uiCameraUpBlur;
		game.version = Version;
		gameObject.SetActive(true);
		return game;
	}

	static UICamera AddCamera(GameObject uiRoot, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = uiRoot.transform;
		go.layer = uiRoot.layer;
		go.AddComponent<Camera>();
		return go.AddComponent<UICamera>();
	}

	/// <summary>Runs one command; returns how many seconds to wait before the next.</summary>
	static double Run(string command)
	{
		if (command.Length == 0 || command.StartsWith("#"))
			return 0;
		string[] parts = command.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		Console.WriteLine("> " + command);
		switch (parts[0])
		{
			case "click":
				GameObject target = Find(parts[1]);
				if (target != null)
				{
					UICamera.Notify(target, "OnPress", true);
					UICamera.Notify(target, "OnPress", false);
					UICamera.Notify(target, "OnClick", null);
				}
				return 0;
			case "type":
				GameObject field = Find(parts[1]);
				UIInput input = field == null ? null : field.GetComponentInChildren<UIInput>();
				UIProgressBar slider = field == null ? null : field.GetComponentInChildren<UIProgressBar>();
				UIPopupList popup = field == null ? null : field.GetComponentInChildren<UIPopupList>();
				if (input != null)
					input.value = parts.Length > 2 ? parts[2] : "";
				else if (slider != null)
					slider.value = float.Parse(parts[2], CultureInfo.InvariantCulture);
				else if (popup != null && parts.Length > 2 && popup.items.Contains(parts[2]))
					popup.value = parts[2];
				else if (popup != null)
					Console.WriteLine("the list at " + parts[1] + " offers " + string.Join(", ", popup.items));
				else if (field != null)
					Console.WriteLine("no input at " + parts[1]);
				return 0;
			case "key":
				Input.SimulateKey((KeyCode)Enum.Parse(typeof(KeyCode), parts[1], true));
				return 0;
			case "wait":
				return double.Parse(parts[1], CultureInfo.InvariantCulture);
			case "show":
				Show();
				return 0;
			case "quit":
				Application.Quit();
				return 0;
		}
		Console.WriteLine("unknown command: " + parts[0]);
		return 0;
	}

	static Transform UIRoot
	{
		get { return Game.Instance.mainUICamera.transform; }
	}

	static bool NameIs(Transform t, string name)
	{
		return t.name == name || t.name == name + "(Clone)";
	}

	/// <summary>The object at a path from the UI root; a prefab's "(Clone)" suffix may be left out.</summary>
	public static GameObject Find(string path)
	{
		Transform current = UIRoot;
		foreach (string part in path.Split('/'))
		{
			int open = part.IndexOf('[');
			int k = open > 0 && part.EndsWith("]") ? int.Parse(part.Substring(open + 1, part.Length - open - 2)) : 0;
			string name = k > 0 ? part.Substring(0, open) : part;
			Transform next = null;
			for (int i = 0, seen = 0; i < current.childCount && k > 0 && next == null; i++)
				if (NameIs(current.GetChild(i), name) && ++seen == k)
					next = current.GetChild(i);
			for (int i = current.childCount - 1; i >= 0 && k == 0 && next == null; i--)
				if (NameIs(current.GetChild(i), part) && current.GetChild(i).gameObject.activeInHierarchy)
					next = current.GetChild(i);
			for (int i = current.childCount - 1; i >= 0 && k == 0 && next == null; i--)
				if (NameIs(current.GetChild(i), part))
					next = current.GetChild(i);
			if (next == null)
			{
				Console.WriteLine("not found: " + path);
				return null;
			}
			current = next;
		}
		return current.gameObject;
	}

	/// <summary>The renderer's stand-in: every open UI's active objects and the values they hold.</summary>
	static void Show()
	{
		for (int i = 0; i < UIRoot.childCount; i++)
			Show(UIRoot.GetChild(i), 0);
	}

	static void Show(Transform t, int depth)
	{
		if (!t.gameObject.activeSelf)
			return;
		StringBuilder line = new StringBuilder(new string(' ', depth * 2)).Append(t.name.Replace("(Clone)", ""));
		UILabel label = t.GetComponent<UILabel>();
		if (label != null && !string.IsNullOrEmpty(label.text))
			line.Append("  \"").Append(label.text.Replace("\n", "\\n")).Append('"');
		UISprite sprite = t.GetComponent<UISprite>();
		if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName))
			line.Append("  sprite=").Append(sprite.spriteName);
		UIToggle toggle = t.GetComponent<UIToggle>();
		if (toggle != null)
			line.Append(toggle.value ? "  [x]" : "  [ ]");
		UIInput input = t.GetComponent<UIInput>();
		if (input != null)
			line.Append("  input=\"").Append(input.value).Append('"');
		UIProgressBar slider = t.GetComponent<UIProgressBar>();
		if (slider != null)
			line.Append("  value=").Append(slider.value.ToString(CultureInfo.InvariantCulture));
		UIPopupList popup = t.GetComponent<UIPopupList>();
		if (popup != null)
			line.Append("  selected=\"").Append(popup.value).Append('"');
		UIButton button = t.GetComponent<UIButton>();
		if (button != null && !button.isEnabled)
			line.Append("  (disabled)");
		Console.WriteLine(line);
		for (int i = 0; i < t.childCount; i++)
			Show(t.GetChild(i), depth + 1);
	}
}
