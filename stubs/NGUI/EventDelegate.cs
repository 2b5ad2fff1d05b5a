// Replacement of the NGUI kit's members that the game calls: EventDelegate (callback lists).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>A callback, or a view's call of a script's public method by name (its parameters get their defaults).</summary>
[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	Callback mCallback;

	EventDelegate() { }

	public EventDelegate(Callback call) { mCallback = call; }

	internal EventDelegate(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
	}

	public void Execute()
	{
		if (mCallback != null) mCallback();
		else if (mTarget != null)
		{
			MethodInfo method = mTarget.GetType().GetMethod(mMethodName);
			method.Invoke(mTarget, BindingFlags.DoNotWrapExceptions, null, new object[method.GetParameters().Length], null);
		}
	}

	internal static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate del in list.ToArray())
			del.Execute();
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		foreach (EventDelegate del in list)
			if (del.mCallback == callback) return del;
		EventDelegate ed = new EventDelegate(callback);
		list.Add(ed);
		return ed;
	}

	public static bool Remove(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return false;
		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i].mCallback == callback)
			{
				list.RemoveAt(i);
				return true;
			}
		}
		return false;
	}

	/// <summary>Replaces the list's delegates by callback.</summary>
	internal static void Set(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return;
		list.Clear();
		list.Add(new EventDelegate(callback));
	}
}
