// Plain stand-in of the Unity engine's types for running the game's code on .NET: the player loop (frames, life cycle, coroutines, invokes, Destroy) and Time.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	// The start program calls Frame once per frame until Running is false.
	public static class PlayerLoop
	{
		public static bool Running
		{
			get { return World.s_Running; }
		}

		public static void Frame(float deltaTime)
		{
			World.Frame(deltaTime);
		}

		// OnApplicationPause(paused) to every behaviour of the live active objects.
		public static void Pause(bool paused)
		{
			World.Pause(paused);
		}

		public static void Reset()
		{
			World.Reset();
		}
	}

	public static class Time
	{
		internal static double s_Time;
		internal static float s_DeltaTime;

		public static float time
		{
			get { return (float)s_Time; }
		}

		public static float deltaTime
		{
			get { return s_DeltaTime; }
		}

		public static float realtimeSinceStartup
		{
			get { return (float)s_Time; }
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal bool m_Done;
		// What it waits for: a frame number, a game time, the end of the frame, an operation or another coroutine.
		internal int m_ReadyFrame;
		internal double m_ResumeTime = -1;
		internal bool m_EndOfFrame;
		internal AsyncOperation m_Operation;
		internal Coroutine m_Child;
		internal readonly List<Coroutine> m_Waiters = new List<Coroutine>();

		internal Coroutine()
		{
		}
	}

	// The engine's state: live objects, behaviours, coroutines, invokes, pending destroys and scene loads.
	internal static class World
	{
		internal static bool s_Running = true;
		internal static int s_FrameCount;
		static bool s_InFrame;
		static bool s_EndOfFrame;

		static List<GameObject> s_Objects = new List<GameObject>();
		static List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static List<Coroutine> s_Coroutines = new List<Coroutine>();
		static List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
		static List<PendingDestroy> s_Destroys = new List<PendingDestroy>();
		static List<SceneLoad> s_SceneLoads = new List<SceneLoad>();

		class InvokeEntry
		{
			public MonoBehaviour owner;
			public string name;
			public double due;
			public float rate;
			public bool cancelled;
		}

		class PendingDestroy
		{
			public Object obj;
			public double due;
		}

		class SceneLoad
		{
			public AsyncOperation op;
			public int frame;
		}

		internal static void Add(GameObject go)
		{
			s_Objects.Add(go);
		}

		internal static void Add(MonoBehaviour mb)
		{
			s_Behaviours.Add(mb);
		}

		// The live objects that are in the world (not templates, not destroyed).
		internal static IEnumerable<GameObject> Objects()
		{
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (InWorld(go)) yield return go;
			}
		}

		#region Frame

		internal static void Frame(float deltaTime)
		{
			s_FrameCount++;
			s_InFrame = true;
			s_EndOfFrame = false;
			Time.s_DeltaTime = deltaTime;
			Time.s_Time += deltaTime;
			try
			{
				MonoBehaviour[] behaviours = s_Behaviours.ToArray();
				foreach (MonoBehaviour mb in behaviours)
				{
					if (mb.m_Destroyed || !mb.m_On || mb.m_Started) continue;
					mb.m_Started = true;
					IEnumerator routine = Messages.Call(mb, "Start") as IEnumerator;
					if (routine != null) StartCoroutine(mb, routine);
				}
				foreach (MonoBehaviour mb in behaviours)
				{
					if (mb.m_Destroyed || !mb.m_On || !mb.m_Started) continue;
					Messages.Call(mb, "Update");
				}
				RunInvokes();
				RunCoroutines();
				s_EndOfFrame = true;
				RunCoroutines();
				RunDestroys();
				RunSceneLoads();
				s_Behaviours.RemoveAll(b => b.m_Destroyed);
				s_Objects.RemoveAll(o => o.m_Destroyed);
			}
			finally
			{
				s_InFrame = false;
				s_EndOfFrame = false;
			}
		}

		internal static void Pause(bool paused)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (!mb.m_Destroyed && mb.m_GameObject.activeInHierarchy) Messages.Call(mb, "OnApplicationPause", paused);
			}
		}

		internal static void Reset()
		{
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (!go.m_Destroyed && (object)go.transform.m_Parent == null) DestroyNow(go);
			}
			s_Objects.Clear();
			s_Behaviours.Clear();
			s_Coroutines.Clear();
			s_Invokes.Clear();
			s_Destroys.Clear();
			s_SceneLoads.Clear();
			s_FrameCount = 0;
			s_Running = true;
			Time.s_Time = 0;
			Time.s_DeltaTime = 0f;
			Resources.ResetCache();
			PlayerPrefs.ResetMemory();
			Input.ResetKeys();
		}

		#endregion

		#region Life cycle

		// Brings a behaviour's Awake/OnEnable/OnDisable up to date with its object's active state and enabled flag.
		internal static void Refresh(MonoBehaviour mb)
		{
			if (mb.m_Destroyed) return;
			bool active = mb.m_GameObject.activeInHierarchy;
			if (active && !mb.m_Awoken)
			{
				mb.m_Awoken = true;
				Messages.Call(mb, "Awake");
				if (mb.m_Destroyed) return;
				active = mb.m_GameObject.activeInHierarchy;
			}
			bool on = active && mb.m_Enabled;
			if (on != mb.m_On)
			{
				mb.m_On = on;
				Messages.Call(mb, on ? "OnEnable" : "OnDisable");
			}
			if (!active) StopCoroutines(mb);
		}

		internal static void RefreshTree(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb != null && (object)mb.m_GameObject == go) Refresh(mb);
			}
			foreach (Transform child in go.transform.m_Children.ToArray())
			{
				RefreshTree(child.m_GameObject);
			}
		}

		internal static bool InWorld(GameObject go)
		{
			Transform t = go.transform;
			while ((object)t.m_Parent != null) t = t.m_Parent;
			return !t.m_GameObject.m_Template && !go.m_Destroyed;
		}

		#endregion

		#region Destroy

		internal static void Destroy(Object obj, float t)
		{
			if (Object.IsNull(obj)) return;
			s_Destroys.Add(new PendingDestroy { obj = obj, due = Time.s_Time + t });
		}

		static void RunDestroys()
		{
			foreach (PendingDestroy d in s_Destroys.ToArray())
			{
				if (d.due > Time.s_Time) continue;
				s_Destroys.Remove(d);
				DestroyNow(d.obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj)) return;
			GameObject go = obj as GameObject;
			if ((object)go != null)
			{
				List<GameObject> tree = new List<GameObject>();
				Gather(go, tree);
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.m_Components.ToArray())
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if ((object)mb != null && mb.m_On)
						{
							mb.m_On = false;
							Messages.Call(mb, "OnDisable");
						}
					}
				}
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.m_Components.ToArray())
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if ((object)mb != null && mb.m_Awoken && !mb.m_Destroyed) Messages.Call(mb, "OnDestroy");
					}
				}
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.m_Components)
					{
						Forget(c as MonoBehaviour);
						c.m_Destroyed = true;
					}
					g.m_Destroyed = true;
				}
				Transform parent = go.transform.m_Parent;
				if ((object)parent != null) parent.m_Children.Remove(go.transform);
				return;
			}
			Component comp = obj as Component;
			if ((object)comp != null)
			{
				if (comp is Transform) return;
				MonoBehaviour mb = comp as MonoBehaviour;
				if ((object)mb != null)
				{
					if (mb.m_On)
					{
						mb.m_On = false;
						Messages.Call(mb, "OnDisable");
					}
					if (mb.m_Awoken) Messages.Call(mb, "OnDestroy");
					Forget(mb);
				}
				comp.m_GameObject.m_Components.Remove(comp);
			}
			obj.m_Destroyed = true;
		}

		static void Gather(GameObject go, List<GameObject> tree)
		{
			tree.Add(go);
			foreach (Transform child in go.transform.m_Children)
			{
				Gather(child.m_GameObject, tree);
			}
		}

		static void Forget(MonoBehaviour mb)
		{
			if ((object)mb == null) return;
			StopCoroutines(mb);
			CancelInvoke(mb, null);
		}

		#endregion

		#region Coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!owner.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { m_Owner = owner, m_Routine = routine };
			s_Coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			if (co.m_Done) return;
			bool more;
			try
			{
				more = co.m_Routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (co.m_Done) return;
			if (!more)
			{
				Finish(co);
				return;
			}
			object current = co.m_Routine.Current;
			co.m_ReadyFrame = s_FrameCount + 1;
			co.m_ResumeTime = -1;
			co.m_EndOfFrame = false;
			co.m_Operation = null;
			co.m_Child = null;
			if (current is WaitForSeconds)
			{
				co.m_ResumeTime = Time.s_Time + ((WaitForSeconds)current).m_Seconds;
			}
			else if (current is WaitForEndOfFrame)
			{
				co.m_EndOfFrame = true;
				if (s_InFrame && !s_EndOfFrame) co.m_ReadyFrame = s_FrameCount;
			}
			else if (current is AsyncOperation)
			{
				co.m_Operation = (AsyncOperation)current;
			}
			else if (current is Coroutine)
			{
				Coroutine child = (Coroutine)current;
				if (!child.m_Done)
				{
					co.m_Child = child;
					child.m_Waiters.Add(co);
				}
			}
			else if (current is IEnumerator)
			{
				Coroutine child = StartCoroutine(co.m_Owner, (IEnumerator)current);
				if (child != null && !child.m_Done)
				{
					co.m_Child = child;
					child.m_Waiters.Add(co);
				}
			}
		}

		static void Finish(Coroutine co)
		{
			co.m_Done = true;
			s_Coroutines.Remove(co);
			foreach (Coroutine waiter in co.m_Waiters.ToArray())
			{
				if (waiter.m_Done || waiter.m_Child != co) continue;
				waiter.m_Child = null;
				Step(waiter);
			}
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.m_Done) continue;
				if (co.m_Owner.m_Destroyed || !co.m_Owner.m_GameObject.activeInHierarchy)
				{
					co.m_Done = true;
					s_Coroutines.Remove(co);
					continue;
				}
				if (co.m_EndOfFrame != s_EndOfFrame || co.m_ReadyFrame > s_FrameCount) continue;
				if (co.m_Child != null) continue;
				if (co.m_Operation != null && !co.m_Operation.isDone) continue;
				if (co.m_ResumeTime >= 0 && Time.s_Time < co.m_ResumeTime) continue;
				Step(co);
			}
		}

		static void StopCoroutines(MonoBehaviour mb)
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.m_Owner != mb) continue;
				co.m_Done = true;
				s_Coroutines.Remove(co);
			}
		}

		#endregion

		#region Invoke

		internal static void AddInvoke(MonoBehaviour owner, string methodName, float time, float repeatRate)
		{
			s_Invokes.Add(new InvokeEntry { owner = owner, name = methodName, due = Time.s_Time + time, rate = repeatRate });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string methodName)
		{
			foreach (InvokeEntry e in s_Invokes.ToArray())
			{
				if (e.owner != owner || (methodName != null && e.name != methodName)) continue;
				e.cancelled = true;
				s_Invokes.Remove(e);
			}
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in s_Invokes.ToArray())
			{
				if (e.cancelled || e.due > Time.s_Time) continue;
				if (e.owner.m_Destroyed)
				{
					s_Invokes.Remove(e);
					continue;
				}
				if (e.rate > 0f) e.due += e.rate;
				else s_Invokes.Remove(e);
				if (!Messages.Has(e.owner, e.name))
				{
					Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.name + " couldn't be called.");
					continue;
				}
				Messages.Call(e.owner, e.name);
			}
		}

		#endregion

		#region Scenes

		internal static void LoadScene(AsyncOperation op)
		{
			s_SceneLoads.Add(new SceneLoad { op = op, frame = s_FrameCount });
		}

		// Scenes are not written: loading one destroys the root objects not kept by DontDestroyOnLoad.
		static void RunSceneLoads()
		{
			foreach (SceneLoad load in s_SceneLoads.ToArray())
			{
				if (load.frame >= s_FrameCount) continue;
				s_SceneLoads.Remove(load);
				foreach (GameObject go in s_Objects.ToArray())
				{
					if (go.m_Destroyed || (object)go.transform.m_Parent != null || go.m_Template || go.m_DontDestroyOnLoad) continue;
					DestroyNow(go);
				}
				load.op.isDone = true;
			}
		}

		#endregion

		#region Finding and messages

		internal static GameObject FindGameObject(string name)
		{
			if (name.IndexOf('/') >= 0)
			{
				string rootName = name.Substring(0, name.IndexOf('/'));
				foreach (GameObject go in s_Objects)
				{
					if ((object)go.transform.m_Parent != null || go.name != rootName || !go.activeInHierarchy) continue;
					Transform t = go.transform.Find(name.Substring(rootName.Length + 1));
					if ((object)t != null && t.m_GameObject.activeInHierarchy) return t.m_GameObject;
				}
				return null;
			}
			foreach (GameObject go in s_Objects)
			{
				if (!go.m_Destroyed && go.name == name && go.activeInHierarchy) return go;
			}
			return null;
		}

		internal static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in s_Objects)
			{
				if (go.m_Destroyed || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) return go;
				foreach (Component c in go.m_Components)
				{
					if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
				}
			}
			return null;
		}

		internal static void SendMessage(GameObject go, string methodName, object value, bool hasValue)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb != null && !mb.m_Destroyed) Messages.Send(mb, methodName, value, hasValue);
			}
		}

		#endregion

		internal static Object Instantiate(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
		{
			return Cloner.Instantiate(original, parent, placed, position, rotation);
		}
	}
}
