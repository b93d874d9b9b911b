// Stand-in for Unity's runtime: coroutines and yield instructions (Coroutine, WaitForSeconds,
// WaitForSecondsRealtime, WaitForEndOfFrame, CustomYieldInstruction, WaitUntil/While, AsyncOperation).
// UnityHost.Step resumes them after Update (and at the end of the frame for WaitForEndOfFrame).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	// Unity runs these as nested enumerators: the coroutine waits while keepWaiting is true.
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		public float waitTime { get; set; }
		float m_Until = -1f;
		public WaitForSecondsRealtime(float time) { waitTime = time; }
		public override bool keepWaiting
		{
			get
			{
				if (m_Until < 0f) m_Until = Time.realtimeSinceStartup + waitTime;
				bool wait = Time.realtimeSinceStartup < m_Until;
				if (!wait) m_Until = -1f;
				return wait;
			}
		}
	}

	/// <summary>
	/// Unity's AsyncOperation also has a completed event, allowSceneActivation and priority. This
	/// stub has only isDone and progress, and progress stays at its initial value until SetDone
	/// sets it straight to 1.
	/// </summary>
	public class AsyncOperation : YieldInstruction
	{
		internal bool m_IsDone;
		internal float m_Progress;
		public bool isDone { get { return m_IsDone; } }
		public float progress { get { return m_Progress; } }
		internal void SetDone()
		{
			m_Progress = 1f;
			m_IsDone = true;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		enum Wait { Frame, ScaledTime, EndOfFrame, Coroutine, Operation }

		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Root;
		internal bool m_Done;
		readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		Wait m_Wait;
		object m_WaitOn;
		int m_WaitFrame;
		float m_WaitUntil;

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { m_Owner = owner, m_Root = routine };
			c.m_Stack.Push(routine);
			UnityHost.s_Coroutines.Add(c);
			c.Advance();
			return c;
		}

		internal static void Stop(MonoBehaviour owner, Func<Coroutine, bool> match)
		{
			foreach (Coroutine c in UnityHost.s_Coroutines.ToArray())
				if (c.m_Owner == (object)owner && !c.m_Done && match(c)) c.Finish(false);
		}

		// Runs the coroutine until its next yield, descending into yielded enumerators.
		internal void Advance()
		{
			while (!m_Done)
			{
				IEnumerator top = m_Stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e)
				{
					UnityHost.ReportException(e);
					Finish(true);
					return;
				}
				if (!moved)
				{
					m_Stack.Pop();
					if (m_Stack.Count == 0) { Finish(true); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { m_Stack.Push(nested); continue; }
				m_WaitFrame = Time.frameCount;
				m_WaitOn = y;
				if (y is WaitForSeconds w) { m_Wait = Wait.ScaledTime; m_WaitUntil = Time.time + w.m_Seconds; }
				else if (y is WaitForEndOfFrame) m_Wait = Wait.EndOfFrame;
				else if (y is Coroutine) m_Wait = Wait.Coroutine;
				else if (y is AsyncOperation) m_Wait = Wait.Operation;
				else m_Wait = Wait.Frame;
				return;
			}
		}

		internal bool Ready(bool endOfFrame)
		{
			if (m_Done) return false;
			if (m_Wait == Wait.EndOfFrame) return endOfFrame;
			if (endOfFrame || Time.frameCount <= m_WaitFrame) return false;
			switch (m_Wait)
			{
				case Wait.ScaledTime: return Time.time >= m_WaitUntil;
				case Wait.Coroutine: return ((Coroutine)m_WaitOn).m_Done;
				case Wait.Operation: return ((AsyncOperation)m_WaitOn).isDone;
				default: return true;
			}
		}

		internal void Finish(bool resumeWaiters)
		{
			if (m_Done) return;
			m_Done = true;
			m_Stack.Clear();
			UnityHost.s_Coroutines.Remove(this);
			if (!resumeWaiters) return;
			// A coroutine waiting for this one ("yield return StartCoroutine(...)") goes on at once.
			foreach (Coroutine c in UnityHost.s_Coroutines.ToArray())
				if (!c.m_Done && c.m_Wait == Wait.Coroutine && c.m_WaitOn == this && c.OwnerAlive()) c.Advance();
		}

		internal bool OwnerAlive()
		{
			return !m_Owner.m_Destroyed && m_Owner.m_GameObject != null && m_Owner.m_GameObject.activeInHierarchy;
		}
	}
}
