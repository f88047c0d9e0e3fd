// Stand-in for Unity's engine: MonoBehaviour with its coroutines and Invoke by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool m_Awoken;
		[NonSerialized] internal bool m_EnabledState;
		[NonSerialized] internal bool m_Started;
		[NonSerialized] internal bool m_StartQueued;

		public MonoBehaviour()
		{
			if (Loop.constructing == 0) Debug.LogWarning("You are trying to create a MonoBehaviour using the 'new' keyword.  This is not allowed.");
		}

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) return null;
			if (m_GameObject == null || !m_GameObject.activeInHierarchy || m_Destroyed)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(this, routine);
			Loop.coroutines.Add(c);
			c.Step();
			return c;
		}
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Loop.FindMethod(GetType(), methodName);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			IEnumerator routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null);
			Coroutine c = StartCoroutine(routine);
			if (c != null) c.m_MethodName = methodName;
			return c;
		}
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.m_Done = true; }
		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in Loop.coroutines)
				if (c.m_Owner == this && c.m_Root == routine) c.m_Done = true;
		}
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in Loop.coroutines)
				if (c.m_Owner == this && c.m_MethodName == methodName) c.m_Done = true;
		}
		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Loop.coroutines)
				if (c.m_Owner == this) c.m_Done = true;
		}

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			MethodInfo m = Loop.FindMethod(GetType(), methodName);
			if (m == null || m.GetParameters().Length != 0)
			{
				Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
				return;
			}
			Loop.invokes.Add(new Loop.InvokeEntry { owner = this, method = m, name = methodName, time = Time.time + time, repeat = repeatRate });
		}
		public void CancelInvoke() { Loop.invokes.RemoveAll(e => e.owner == this); }
		public void CancelInvoke(string methodName) { Loop.invokes.RemoveAll(e => e.owner == this && e.name == methodName); }

		internal override void DestroyComponent(bool wasActive)
		{
			if (m_EnabledState) { m_EnabledState = false; Loop.Send(this, "OnDisable"); }
			if (m_Awoken) Loop.Send(this, "OnDestroy");
			Loop.StopCoroutines(this);
			Loop.invokes.RemoveAll(e => e.owner == this);
			base.DestroyComponent(wasActive);
		}
	}

	public class YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}
	public class CustomYieldInstruction : IEnumerator
	{
		/// <summary>
		/// Unity declares keepWaiting abstract, so every subclass has to define it; in this stub it
		/// is virtual and gives false, so a subclass that does not override it stops waiting at
		/// once.
		/// </summary>
		public virtual bool keepWaiting { get { return false; } }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}
	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		float m_Until;
		public WaitForSecondsRealtime(float time) { m_Until = Time.realtimeSinceStartup + time; }
		public override bool keepWaiting { get { return Time.realtimeSinceStartup < m_Until; } }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_Owner;
		internal readonly IEnumerator m_Root;
		internal string m_MethodName;
		readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal bool m_Done;
		internal object m_Wait;
		internal int m_WaitFrame;
		internal float m_WaitUntil;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_Owner = owner;
			m_Root = routine;
			m_Stack.Push(routine);
		}

		internal enum Phase { Fixed, Update, EndOfFrame }

		internal bool Ready(Phase phase)
		{
			if (m_Done) return false;
			object w = m_Wait;
			if (w is WaitForFixedUpdate) return phase == Phase.Fixed;
			if (w is WaitForEndOfFrame) return phase == Phase.EndOfFrame;
			if (phase != Phase.Update) return false;
			if (Time.frameCount <= m_WaitFrame) return false;
			if (w is WaitForSeconds) return Time.time >= m_WaitUntil;
			if (w is Coroutine c) return c.m_Done;
			if (w is AsyncOperation op) return op.isDone;
			return true;
		}

		internal void Step()
		{
			while (!m_Done)
			{
				if (m_Owner == null || !m_Owner.m_GameObject.activeInHierarchy) { m_Done = true; return; }
				IEnumerator e = m_Stack.Peek();
				bool moved;
				try { moved = e.MoveNext(); }
				catch (Exception ex) { Loop.LogException(ex); m_Done = true; return; }
				if (!moved)
				{
					m_Stack.Pop();
					if (m_Stack.Count == 0) { m_Done = true; return; }
					continue;
				}
				object current = e.Current;
				if (current is IEnumerator nested) { m_Stack.Push(nested); continue; }
				m_Wait = current;
				m_WaitFrame = Time.frameCount;
				if (current is WaitForSeconds ws) m_WaitUntil = Time.time + ws.m_Seconds;
				return;
			}
		}
	}
}
