// Plain stand-in of the Unity engine's types for running the game's code on .NET: Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject
		{
			get { return m_GameObject; }
		}

		public Transform transform
		{
			get { return m_GameObject.transform; }
		}

		public override string name
		{
			get { return m_GameObject.name; }
			set { m_GameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return m_GameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>()
		{
			return m_GameObject.GetComponents<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return m_GameObject.GetComponentsInChildren<T>(includeInactive);
		}
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if ((object)mb != null) World.Refresh(mb);
			}
		}

		public bool isActiveAndEnabled
		{
			get { return m_Enabled && (object)m_GameObject != null && m_GameObject.activeInHierarchy; }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		// Engine state of the life cycle: Awake called, between OnEnable and OnDisable, Start called.
		internal bool m_Awoken;
		internal bool m_On;
		internal bool m_Started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return World.StartCoroutine(this, routine);
		}

		public void Invoke(string methodName, float time)
		{
			World.AddInvoke(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			World.AddInvoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke()
		{
			World.CancelInvoke(this, null);
		}

		public void CancelInvoke(string methodName)
		{
			World.CancelInvoke(this, methodName);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
