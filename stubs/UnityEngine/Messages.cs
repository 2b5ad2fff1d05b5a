// Plain stand-in of the Unity engine's types for running the game's code on .NET: message methods of scripts (Awake, Update, SendMessage, Invoke) found by reflection.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		// Per type and name: the methods of that name, most derived first, once per type.
		static readonly Dictionary<Type, Dictionary<string, List<MethodInfo>>> s_Cache = new Dictionary<Type, Dictionary<string, List<MethodInfo>>>();

		static List<MethodInfo> Find(Type type, string name)
		{
			Dictionary<string, List<MethodInfo>> byName;
			if (!s_Cache.TryGetValue(type, out byName))
			{
				byName = new Dictionary<string, List<MethodInfo>>();
				HashSet<string> seen = new HashSet<string>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(Flags))
					{
						if (m.IsGenericMethodDefinition) continue;
						MethodInfo b = m.GetBaseDefinition();
						string key = b.DeclaringType.FullName + "." + m.Name + "/" + m.GetParameters().Length;
						if (m.IsVirtual && !seen.Add(key)) continue;
						List<MethodInfo> list;
						if (!byName.TryGetValue(m.Name, out list)) byName[m.Name] = list = new List<MethodInfo>();
						list.Add(m);
					}
				}
				s_Cache[type] = byName;
			}
			List<MethodInfo> result;
			return byName.TryGetValue(name, out result) ? result : null;
		}

		internal static bool Has(MonoBehaviour mb, string name)
		{
			return Find(mb.GetType(), name) != null;
		}

		// A parameterless message (Awake, Start, Update...); returns what the method returns.
		internal static object Call(MonoBehaviour mb, string name)
		{
			List<MethodInfo> methods = Find(mb.GetType(), name);
			if (methods == null) return null;
			foreach (MethodInfo m in methods)
			{
				if (m.GetParameters().Length == 0) return Invoke(mb, m, null);
			}
			return null;
		}

		internal static void Call(MonoBehaviour mb, string name, object arg)
		{
			Send(mb, name, arg, true);
		}

		// A method taking the value, or taking nothing.
		internal static void Send(MonoBehaviour mb, string name, object value, bool hasValue)
		{
			List<MethodInfo> methods = Find(mb.GetType(), name);
			// A name with no method returns silently; Unity's SendMessage by default logs an error
			// when no component receives it.
			if (methods == null) return;
			MethodInfo none = null;
			foreach (MethodInfo m in methods)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0)
				{
					if (none == null) none = m;
					continue;
				}
				if (ps.Length != 1) continue;
				Type pt = ps[0].ParameterType;
				bool fits = value == null ? (!pt.IsValueType || Nullable.GetUnderlyingType(pt) != null || !hasValue) : pt.IsInstanceOfType(value);
				if (!fits) continue;
				object arg = value == null && pt.IsValueType ? Activator.CreateInstance(pt) : value;
				Invoke(mb, m, new object[] { arg });
				return;
			}
			if (none != null) Invoke(mb, none, null);
		}

		static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return null;
			}
		}
	}
}
