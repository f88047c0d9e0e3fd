// Stand-in for Unity's engine: the player loop that sends the scripts their messages, frame by frame.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Loop
	{
		internal static readonly List<GameObject> gameObjects = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<KeyValuePair<Object, float>> delayedDestroy = new List<KeyValuePair<Object, float>>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<MonoBehaviour> pendingActivation = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
		internal static int deferDepth;
		internal static int buildingAsset;
		internal static int constructing;
		static float fixedAccumulator;

		internal class InvokeEntry
		{
			internal MonoBehaviour owner;
			internal MethodInfo method;
			internal string name;
			internal float time;
			internal float repeat;
		}

		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methodCache = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		/// <summary>A method by name at any access level, inherited ones included.</summary>
		internal static MethodInfo FindMethod(Type type, string name)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
			MethodInfo found;
			if (methodCache.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) { found = m; break; }
			methodCache[key] = found;
			return found;
		}

		internal static object Send(MonoBehaviour mb, string message, object arg = null)
		{
			MethodInfo m = FindMethod(mb.GetType(), message);
			if (m == null) return null;
			try { return m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null); }
			catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
			catch (ArgumentException e) { LogException(e); }
			return null;
		}

		internal static void LogException(Exception e)
		{
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static IEnumerable<Object> FindAll(Type type)
		{
			foreach (GameObject go in gameObjects.ToArray())
			{
				if (go.m_Destroyed || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) yield return go;
				foreach (Component c in go.m_Components.ToArray())
					if (!c.m_Destroyed && type.IsInstanceOfType(c)) yield return c;
			}
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in gameObjects)
				if (!go.m_Destroyed && go.activeInHierarchy)
					foreach (Component c in go.m_Components)
						if (c is MonoBehaviour mb && mb.m_EnabledState && mb.m_Started) list.Add(mb);
			return list;
		}

		internal static void ComponentAdded(Component c)
		{
			if (c is MonoBehaviour mb) CheckActivation(mb);
		}

		internal static void HierarchyChanged(GameObject go)
		{
			if (go.m_IsAsset) return;
			foreach (MonoBehaviour mb in GameObject.Collect<MonoBehaviour>(go.transform, true, false)) CheckActivation(mb);
		}

		/// <summary>Awake once active, OnEnable/OnDisable as enabled and active change; coroutines stop with the object.</summary>
		internal static void CheckActivation(MonoBehaviour mb)
		{
			if (mb.m_Destroyed || mb.m_GameObject == null || mb.m_GameObject.m_IsAsset) return;
			if (deferDepth > 0) { if (!pendingActivation.Contains(mb)) pendingActivation.Add(mb); return; }
			bool active = mb.m_GameObject.activeInHierarchy;
			if (active && !mb.m_Awoken)
			{
				mb.m_Awoken = true;
				Send(mb, "Awake");
				if (mb.m_Destroyed) return;
				active = mb.m_GameObject.activeInHierarchy;
			}
			bool enable = active && mb.m_Enabled;
			if (enable && !mb.m_EnabledState)
			{
				mb.m_EnabledState = true;
				if (!mb.m_Started && !mb.m_StartQueued) { mb.m_StartQueued = true; startQueue.Add(mb); }
				Send(mb, "OnEnable");
			}
			else if (!enable && mb.m_EnabledState)
			{
				mb.m_EnabledState = false;
				Send(mb, "OnDisable");
			}
			if (!active) StopCoroutines(mb);
		}

		internal static readonly List<Component> editorBuilt = new List<Component>();

		internal static void FlushActivations()
		{
			if (deferDepth > 0) return;
			foreach (Component c in editorBuilt.ToArray()) if (!c.m_Destroyed) Cloner.Deserialized(c, 0);
			editorBuilt.Clear();
			while (pendingActivation.Count > 0)
			{
				MonoBehaviour mb = pendingActivation[0];
				pendingActivation.RemoveAt(0);
				CheckActivation(mb);
			}
		}

		internal static void StopCoroutines(MonoBehaviour mb)
		{
			foreach (Coroutine c in coroutines) if (c.m_Owner == mb) c.m_Done = true;
		}

		internal static void DestroyLater(Object obj, float time) { delayedDestroy.Add(new KeyValuePair<Object, float>(obj, time)); }

		static void RunStarts()
		{
			while (startQueue.Count > 0)
			{
				MonoBehaviour mb = startQueue[0];
				startQueue.RemoveAt(0);
				mb.m_StartQueued = false;
				if (mb.m_Destroyed || mb.m_Started || !mb.m_EnabledState || PendingDestroy(mb)) continue;
				mb.m_Started = true;
				object r = Send(mb, "Start");
				if (r is System.Collections.IEnumerator e && !mb.m_Destroyed) mb.StartCoroutine(e);
			}
		}

		/// <summary>A script whose object is already marked for destruction gets no Start, as in Unity.</summary>
		static bool PendingDestroy(MonoBehaviour mb)
		{
			if (pendingDestroy.Count == 0) return false;
			if (pendingDestroy.Contains(mb)) return true;
			for (Transform t = mb.transform; t != null; t = t.parent) if (pendingDestroy.Contains(t.gameObject)) return true;
			return false;
		}

		/// <summary>A message with its argument to every enabled script, as the player sends OnApplicationFocus.</summary>
		internal static void Broadcast(string message, object arg)
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (!mb.m_Destroyed && mb.m_EnabledState) Send(mb, message, arg);
		}

		static void RunPhase(string message)
		{
			RunStarts();
			foreach (MonoBehaviour mb in Behaviours())
				if (!mb.m_Destroyed && mb.m_EnabledState) Send(mb, message);
		}

		static void ResumeCoroutines(Coroutine.Phase phase)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (c.Ready(phase)) c.Step();
			coroutines.RemoveAll(c => c.m_Done);
		}

		/// <summary>One frame: fixed steps, Update, coroutines and invokes, LateUpdate, end of frame, destroys.</summary>
		internal static void Frame(float step)
		{
			SceneManagement.SceneManager.ProcessPending();
			Time.BeginFrame(step);
			RunStarts();
			fixedAccumulator += Time.deltaTime;
			while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				Time.inFixedStep = true;
				RunPhase("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				ResumeCoroutines(Coroutine.Phase.Fixed);
				Time.inFixedStep = false;
			}
			RunPhase("Update");
			foreach (InvokeEntry e in invokes.ToArray())
			{
				if (!invokes.Contains(e) || Time.time < e.time) continue;
				if (e.owner == null) { invokes.Remove(e); continue; }
				if (e.repeat > 0f) e.time += e.repeat; else invokes.Remove(e);
				try { e.method.Invoke(e.owner, null); }
				catch (TargetInvocationException ex) { LogException(ex.InnerException ?? ex); }
			}
			SceneManagement.SceneManager.AdvanceAsync();
			ResumeCoroutines(Coroutine.Phase.Update);
			foreach (Object o in FindAll(typeof(ITicking))) ((ITicking)o).Tick(Time.deltaTime);
			RunPhase("LateUpdate");
			ResumeCoroutines(Coroutine.Phase.EndOfFrame);
			foreach (KeyValuePair<Object, float> d in delayedDestroy.ToArray())
				if (Time.time >= d.Value) { delayedDestroy.Remove(d); Object.Destroy(d.Key); }
			ProcessDestroys();
			Input.EndFrame();
		}

		internal static void ProcessDestroys()
		{
			while (pendingDestroy.Count > 0)
			{
				Object o = pendingDestroy[0];
				pendingDestroy.RemoveAt(0);
				if (!o.m_Destroyed) o.DestroyNow();
			}
		}

		internal static void Reset()
		{
			for (int pass = 0; pass < 3 && gameObjects.Count > 0; pass++)
				foreach (GameObject go in gameObjects.ToArray()) if (go.transform.parent == null) go.DestroyNow();
			gameObjects.Clear();
			pendingDestroy.Clear();
			delayedDestroy.Clear();
			coroutines.Clear();
			invokes.Clear();
			pendingActivation.Clear();
			startQueue.Clear();
			editorBuilt.Clear();
			deferDepth = 0;
			buildingAsset = 0;
			fixedAccumulator = 0f;
		}
	}
}
