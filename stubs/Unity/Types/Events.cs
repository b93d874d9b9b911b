// Stand-in for Unity's UnityEngine.Events (UnityAction delegates, UnityEvent with 0 and 3 arguments): the inspector's
// persistent calls (target, method name, optional object argument; Instantiate copies them with the
// references into the copied hierarchy remapped), which scene builders add through UnityEditor.Events.UnityEventTools.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	[Serializable]
	public abstract class UnityEventBase
	{
		[Serializable]
		internal class PersistentCall
		{
			public Object target;
			public string methodName;
			public Object argument;
		}

		[SerializeField]
		internal List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

		// A call whose target is destroyed is skipped.
		protected void InvokePersistent()
		{
			foreach (PersistentCall c in m_PersistentCalls.ToArray())
			{
				if (c.target == null) continue;
				MethodInfo m = c.target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.First(x => x.Name == c.methodName && x.GetParameters().Length == (c.argument == null ? 0 : 1));
				m.Invoke(c.target, c.argument == null ? null : new object[] { c.argument });
			}
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void Invoke() { InvokePersistent(); }
	}

	[Serializable]
	public abstract class UnityEvent<T0, T1, T2> : UnityEventBase
	{
		// Nothing adds a listener or an inspector call to these events: there is no one to call.
		public void Invoke(T0 arg0, T1 arg1, T2 arg2) { }
	}
}

namespace UnityEditor.Events
{
	using UnityEngine;
	using UnityEngine.Events;

	/// <summary>The editor's way to add an inspector (persistent) call; the target is the delegate's object.</summary>
	public static class UnityEventTools
	{
		public static void AddPersistentListener(UnityEvent unityEvent, UnityAction call) { Add(unityEvent, call, null); }

		public static void AddObjectPersistentListener<T>(UnityEventBase unityEvent, UnityAction<T> call, T argument) where T : Object { Add(unityEvent, call, argument); }

		static void Add(UnityEventBase unityEvent, System.Delegate call, Object argument)
		{
			unityEvent.m_PersistentCalls.Add(new UnityEventBase.PersistentCall { target = (Object)call.Target, methodName = call.Method.Name, argument = argument });
		}
	}
}
