// Plain stand-in of the Unity engine's types for running the game's code on .NET: GameObject (components, active state, Find, SendMessage).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		// Root of a template (a loaded prefab) or of a clone being built: nothing under it is active in the world.
		internal bool m_Template;
		internal bool m_DontDestroyOnLoad;
		readonly Transform m_Transform;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			World.Add(this);
		}

		public Transform transform
		{
			get { return m_Transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public int layer { get; set; }

		public string tag { get; set; } = "Untagged";

		public bool activeSelf
		{
			get { return m_ActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
				{
					GameObject go = t.m_GameObject;
					if (!go.m_ActiveSelf || go.m_Template) return false;
				}
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			m_ActiveSelf = value;
			World.RefreshTree(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent(Type componentType)
		{
			if (componentType == typeof(Transform)) return m_Transform;
			foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (req.m_Type0 != null && GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
			}
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb != null)
			{
				World.Add(mb);
				World.Refresh(mb);
			}
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components)
			{
				if (c is T) return (T)(object)c;
			}
			return default(T);
		}

		internal Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
			{
				if (type.IsInstanceOfType(c)) return c;
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> result = new List<T>();
			foreach (Component c in m_Components)
			{
				if (c is T) result.Add((T)(object)c);
			}
			return result.ToArray();
		}

		// The object itself is searched even when inactive; its children only when active, unless includeInactive.
		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T self = GetComponent<T>();
			if (self != null) return self;
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> result = new List<T>();
			Collect(m_Transform, includeInactive, result);
			return result.ToArray();
		}

		static void Collect<T>(Transform t, bool includeInactive, List<T> result)
		{
			GameObject go = t.m_GameObject;
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.m_Components)
			{
				if (c is T) result.Add((T)(object)c);
			}
			foreach (Transform child in t.m_Children.ToArray())
			{
				Collect(child, includeInactive, result);
			}
		}

		// Every MonoBehaviour on this object that has the method (public or not) gets the call.
		public void SendMessage(string methodName)
		{
			World.SendMessage(this, methodName, null, false);
		}

		public void SendMessage(string methodName, object value)
		{
			World.SendMessage(this, methodName, value, true);
		}

		// A live, active object by name, or by a "root/child" path.
		public static GameObject Find(string name)
		{
			return World.FindGameObject(name);
		}
	}
}
