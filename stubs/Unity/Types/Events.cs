// Stand-in for Unity's UnityEngine.Events (UnityAction delegates, UnityEvent with 0-3 arguments): runtime listeners, and
// the inspector's persistent calls (target, method name, optional object argument; Instantiate copies them with the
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
	public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
	public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

	/// <summary>Holds the listeners; Invoke calls a snapshot, so listeners may add or remove listeners while it runs.</summary>
	[Serializable]
	public abstract class UnityEventBase
	{
		readonly List<Delegate> m_Listeners = new List<Delegate>();

		[Serializable]
		internal class PersistentCall
		{
			public Object target;
			public string methodName;
			public Object argument;
		}

		[SerializeField]
		internal List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

		protected void AddCall(Delegate call) { if (call != null) m_Listeners.Add(call); }
		protected void RemoveCall(Delegate call) { int i = m_Listeners.LastIndexOf(call); if (i >= 0) m_Listeners.RemoveAt(i); }
		protected Delegate[] Calls() => m_Listeners.ToArray();

		// The persistent calls run before the runtime listeners; a call whose target is destroyed is skipped.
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

		public void RemoveAllListeners() { m_Listeners.Clear(); }
		public int GetPersistentEventCount() => m_PersistentCalls.Count;
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { AddCall(call); }
		public void RemoveListener(UnityAction call) { RemoveCall(call); }
		public void Invoke() { InvokePersistent(); foreach (Delegate d in Calls()) ((UnityAction)d)(); }
	}

	[Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { AddCall(call); }
		public void RemoveListener(UnityAction<T0> call) { RemoveCall(call); }
		public void Invoke(T0 arg0) { foreach (Delegate d in Calls()) ((UnityAction<T0>)d)(arg0); }
	}

	[Serializable]
	public abstract class UnityEvent<T0, T1> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1> call) { AddCall(call); }
		public void RemoveListener(UnityAction<T0, T1> call) { RemoveCall(call); }
		public void Invoke(T0 arg0, T1 arg1) { foreach (Delegate d in Calls()) ((UnityAction<T0, T1>)d)(arg0, arg1); }
	}

	[Serializable]
	public abstract class UnityEvent<T0, T1, T2> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1, T2> call) { AddCall(call); }
		public void RemoveListener(UnityAction<T0, T1, T2> call) { RemoveCall(call); }
		public void Invoke(T0 arg0, T1 arg1, T2 arg2) { foreach (Delegate d in Calls()) ((UnityAction<T0, T1, T2>)d)(arg0, arg1, arg2); }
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
