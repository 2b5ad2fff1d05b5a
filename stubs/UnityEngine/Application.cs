// Plain stand-in of the Unity engine's types for running the game's code on .NET: Application, Debug, PlayerPrefs, Input, Screen, RenderSettings, GUI and the engine enums.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		WindowsPlayer = 2,
		IPhonePlayer = 8,
		Android = 11,
	}

	public static class Application
	{
		static string s_PersistentDataPath;

		// A desktop player, so the code takes its desktop branches (WindowsDevice).
		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.WindowsPlayer; }
		}

		public static bool isPlaying
		{
			get { return true; }
		}

		public static int targetFrameRate { get; set; } = -1;

		public static string persistentDataPath
		{
			get
			{
				if (s_PersistentDataPath == null)
				{
					s_PersistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game");
					Directory.CreateDirectory(s_PersistentDataPath);
				}
				return s_PersistentDataPath;
			}
		}

		public static void SetPersistentDataPath(string path)
		{
			s_PersistentDataPath = path;
			PlayerPrefs.ResetMemory();
		}

		// As the player does on quit, PlayerPrefs are saved.
		public static void Quit()
		{
			PlayerPrefs.Save();
			World.s_Running = false;
		}

		/// <summary>
		/// This stub only writes the address to the console; Unity opens it in the browser.
		/// </summary>
		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL: " + url);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}

		internal static void LogException(Exception exception)
		{
			Console.WriteLine("Exception: " + exception);
		}

		/// <summary>
		/// Draws nothing in this stub, unlike Unity, which shows the ray as a line in the Scene
		/// view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir)
		{
		}
	}

	// Kept in a file under Application.persistentDataPath, loaded when first used.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_Values;

		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (s_Values != null) return s_Values;
				s_Values = new Dictionary<string, string>();
				if (File.Exists(FilePath))
				{
					foreach (string line in File.ReadAllLines(FilePath))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) s_Values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
					}
				}
				return s_Values;
			}
		}

		internal static void ResetMemory()
		{
			s_Values = null;
		}

		public static string GetString(string key)
		{
			string value;
			return Values.TryGetValue(key, out value) ? value : "";
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value ?? "";
		}

		public static void DeleteKey(string key)
		{
			Values.Remove(key);
		}

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in Values) lines.Add(Escape(pair.Key) + "\t" + Escape(pair.Value));
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, lines);
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char ch = s[i];
				if (ch == '\\' && i + 1 < s.Length)
				{
					char next = s[++i];
					sb.Append(next == 't' ? '\t' : next == 'n' ? '\n' : next == 'r' ? '\r' : next);
				}
				else sb.Append(ch);
			}
			return sb.ToString();
		}
	}

	public enum KeyCode
	{
		Escape = 27,
	}

	public static class Input
	{
		static readonly Dictionary<KeyCode, int> s_Down = new Dictionary<KeyCode, int>();
		static readonly Dictionary<KeyCode, int> s_Up = new Dictionary<KeyCode, int>();

		/// <summary>
		/// Always zero in this stub; Unity gives the pointer's position.
		/// </summary>
		public static Vector3 mousePosition
		{
			get { return Vector3.zero; }
		}

		// For the start program: the key goes down during the next frame and up during the frame after.
		public static void SimulateKey(KeyCode key)
		{
			s_Down[key] = World.s_FrameCount + 1;
			s_Up[key] = World.s_FrameCount + 2;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			int frame;
			return s_Down.TryGetValue(key, out frame) && frame == World.s_FrameCount;
		}

		public static bool GetKeyUp(KeyCode key)
		{
			int frame;
			return s_Up.TryGetValue(key, out frame) && frame == World.s_FrameCount;
		}

		internal static void ResetKeys()
		{
			s_Down.Clear();
			s_Up.Clear();
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int sleepTimeout { get; set; }
	}

	public static class RenderSettings
	{
		public static Color fogColor { get; set; }
	}

	public static class StaticBatchingUtility
	{
		/// <summary>
		/// Does nothing in this stub, where Unity combines the root's children for static batching.
		/// </summary>
		public static void Combine(GameObject staticBatchRoot)
		{
		}
	}

	public class GUI
	{
		/// <summary>
		/// Always false in this stub, unlike Unity, where it is true on the frame the button is
		/// clicked.
		/// </summary>
		public static bool Button(Rect position, string text)
		{
			return false;
		}

		/// <summary>
		/// Gives the text back unchanged, where Unity gives it as the user edited it.
		/// </summary>
		public static string TextField(Rect position, string text, int maxLength)
		{
			return text;
		}
	}

	public enum WrapMode
	{
		Once = 1,
		Loop = 2,
	}

	public enum TextureFormat
	{
		Alpha8 = 1,
	}

	public class AndroidJavaObject
	{
		// There is no Android VM: calls do nothing and answer default.
		public T GetStatic<T>(string fieldName)
		{
			return default(T);
		}

		public void Call(string methodName, params object[] args)
		{
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
		{
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// Scenes are not written: on the next frame the root objects not kept by DontDestroyOnLoad are destroyed.
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			AsyncOperation op = new AsyncOperation();
			World.LoadScene(op);
			return op;
		}
	}
}

namespace UnityEngine.Experimental.Director
{
	public class AnimatorControllerPlayable
	{
	}
}
