// Stand-in for Unity's engine: scenes built by the host's registered builders, sync and async loads.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal float m_Progress;
		internal bool m_Done;
		public bool isDone { get { return m_Done; } }
		public float progress { get { return m_Progress; } }
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public struct Scene
	{
		internal string m_Name;
		internal int m_Index;
		public string name { get { return m_Name; } }
	}

	public static class SceneManager
	{
		internal class Entry { internal string name; internal int index; internal Action build; }
		internal static readonly List<Entry> registered = new List<Entry>();
		static Entry s_Pending;
		static AsyncOperation s_PendingOp;
		static int s_AsyncFrames;
		static Scene s_Active;

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static int sceneCountInBuildSettings { get { return registered.Count; } }
		public static Scene GetActiveScene() { return s_Active; }

		static Entry Find(string name)
		{
			foreach (Entry e in registered) if (e.name == name) return e;
			Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
			return null;
		}
		static Entry Find(int index)
		{
			foreach (Entry e in registered) if (e.index == index) return e;
			Debug.LogError("Scene with build index: " + index + " couldn't be loaded because it has not been added to the build settings.");
			return null;
		}

		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
		/// <summary>
		/// The mode is ignored here and in the async overload: each load replaces the current scene
		/// and sceneLoaded reports Single, whereas Unity's Additive mode keeps the loaded scenes.
		/// </summary>
		public static void LoadScene(string sceneName, LoadSceneMode mode) { Entry e = Find(sceneName); if (e != null) { s_Pending = e; s_PendingOp = null; } }
		public static void LoadScene(int sceneBuildIndex) { Entry e = Find(sceneBuildIndex); if (e != null) { s_Pending = e; s_PendingOp = null; } }

		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadAsync(Find(sceneName)); }
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return LoadAsync(Find(sceneName)); }
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadAsync(Find(sceneBuildIndex)); }
		static AsyncOperation LoadAsync(Entry e)
		{
			if (e == null) return null;
			s_PendingOp = new AsyncOperation();
			s_Pending = e;
			s_AsyncFrames = 0;
			return s_PendingOp;
		}

		/// <summary>An async load's progress rises over a few frames to 1, when it is done; the scene switches at
		/// the start of the next frame, so what waits on the load sees it done first.</summary>
		internal static void AdvanceAsync()
		{
			if (s_PendingOp == null || s_PendingOp.m_Done) return;
			s_AsyncFrames++;
			s_PendingOp.m_Progress = Mathf.Min(1f, s_AsyncFrames * 0.225f);
			if (s_PendingOp.m_Progress >= 1f) s_PendingOp.m_Done = true;
		}

		internal static void ProcessPending()
		{
			if (s_Pending == null) return;
			if (s_PendingOp != null && !s_PendingOp.m_Done) return;
			Entry e = s_Pending;
			s_Pending = null;
			s_PendingOp = null;
			Switch(e);
		}

		static void Switch(Entry e)
		{
			foreach (GameObject go in Loop.gameObjects.ToArray())
				if (!go.m_Destroyed && go.transform.parent == null && !go.m_DontDestroy) go.DestroyNow();
			s_Active = new Scene { m_Name = e.name, m_Index = e.index };
			Time.LevelLoaded();
			Loop.deferDepth++;
			try { e.build(); }
			catch (Exception ex) { Loop.LogException(ex); }
			finally { Loop.deferDepth--; }
			Loop.FlushActivations();
			if (sceneLoaded != null)
				foreach (UnityAction<Scene, LoadSceneMode> handler in sceneLoaded.GetInvocationList())
				{
					try { handler(s_Active, LoadSceneMode.Single); }
					catch (Exception ex) { Loop.LogException(ex); }
				}
		}

		internal static void Reset()
		{
			s_Pending = null; s_PendingOp = null; s_Active = new Scene();
			sceneLoaded = null;
		}
	}
}
