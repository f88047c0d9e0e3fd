// Stand-in for Unity's engine, host side: what Unity's player does around the scripts. Not Unity API; only the
// example program and the tests call it: run frames, register scenes and prefabs, set input, click, reset.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static float FrameStep = 1f / 60f;
		public static bool EchoLog = true;
		public static bool QuitRequested;
		public static readonly List<string> Log = new List<string>();

		static readonly Dictionary<string, Func<GameObject>> s_Prefabs = new Dictionary<string, Func<GameObject>>();
		static readonly List<KeyValuePair<string, Func<string, GameObject>>> s_PrefabPrefixes = new List<KeyValuePair<string, Func<string, GameObject>>>();
		static readonly Dictionary<string, GameObject> s_PrefabAssets = new Dictionary<string, GameObject>();

		internal static void Write(LogType type, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			Log.Add(type + ": " + text);
			if (EchoLog) Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
		}
		public static List<string> Errors { get { return Log.FindAll(l => l.StartsWith("Error: ") || l.StartsWith("Exception: ")); } }

		public static void RegisterScene(string name, int buildIndex, Action build)
		{
			SceneManager.registered.RemoveAll(e => e.name == name);
			SceneManager.registered.Add(new SceneManager.Entry { name = name, index = buildIndex, build = build });
		}
		/// <summary>The prefab Resources.Load gives for this path; built once, as an asset that runs no scripts.</summary>
		public static void RegisterPrefab(string path, Func<GameObject> build) { s_Prefabs[path] = build; }
		/// <summary>The prefab for every path that starts with the prefix (the longest matching prefix wins).</summary>
		public static void RegisterPrefabPrefix(string prefix, Func<string, GameObject> build)
		{
			s_PrefabPrefixes.RemoveAll(p => p.Key == prefix);
			s_PrefabPrefixes.Add(new KeyValuePair<string, Func<string, GameObject>>(prefix, build));
		}

		/// <summary>A prefab asset for an inspector reference: built once, runs no scripts, copied by Instantiate.</summary>
		public static GameObject Prefab(Func<GameObject> build)
		{
			Loop.buildingAsset++;
			try { return build(); }
			finally { Loop.buildingAsset--; }
		}

		internal static GameObject LoadPrefab(string path)
		{
			GameObject go;
			if (s_PrefabAssets.TryGetValue(path, out go) && go != null) return go;
			Func<string, GameObject> build = null;
			Func<GameObject> exact;
			if (s_Prefabs.TryGetValue(path, out exact)) build = p => exact();
			else
			{
				int best = -1;
				foreach (KeyValuePair<string, Func<string, GameObject>> p in s_PrefabPrefixes)
					if (path.StartsWith(p.Key) && p.Key.Length > best) { best = p.Key.Length; build = p.Value; }
			}
			if (build == null) return null;
			go = Prefab(() => build(path));
			if (go != null) s_PrefabAssets[path] = go;
			return go;
		}

		/// <summary>Makes objects as a scene holds them: every script wakes once all of them exist.</summary>
		public static void Build(Action build)
		{
			Loop.deferDepth++;
			try { build(); }
			finally { Loop.deferDepth--; }
			Loop.FlushActivations();
		}

		public static void Frame() { Loop.Frame(FrameStep); }
		public static void RunFrames(int count) { for (int i = 0; i < count && !QuitRequested; i++) Frame(); }
		public static void RunSeconds(float seconds) { RunFrames((int)Math.Ceiling(seconds / FrameStep)); }
		public static bool RunUntil(Func<bool> done, int maxFrames)
		{
			for (int i = 0; i < maxFrames && !QuitRequested; i++)
			{
				if (done()) return true;
				Frame();
			}
			return done();
		}

		public static void SetKey(KeyCode key, bool pressed) { Input.SetKey(key, pressed); }
		/// <summary>Down in the next frame, up in the one after.</summary>
		public static void PressKey(KeyCode key) { Input.PressKey(key); }
		public static void SetAxis(string name, float value) { Input.SetAxis(name, value); }
		public static void SetButton(string name, bool pressed) { Input.SetButton(name, pressed); }
		public static void SetMouse(Vector3 position) { Input.mousePosition = position; }
		public static void SetMouseButton(int button, bool pressed) { Input.SetMouseButton(button, pressed); }
		public static void SetTouches(params Touch[] touches) { Input.SetTouches(touches); }
		public static void SetAcceleration(Vector3 acceleration) { Input.acceleration = acceleration; }

		/// <summary>The player's window gains or loses focus: OnApplicationFocus(focus) to the scripts.</summary>
		public static void SetFocus(bool focus) { Loop.Broadcast("OnApplicationFocus", focus); }

		/// <summary>A tap on the object, as the event system delivers it: pointer down, up and click, each reaching the
		/// nearest object up the hierarchy that handles them; what the tap destroyed is gone at the end of the frame
		/// it falls in, before the next frame starts new scripts. False when nothing could take the tap.</summary>
		public static bool Click(GameObject target)
		{
			if (target == null || !target.activeInHierarchy) return false;
			for (Transform t = target.transform; t != null; t = t.parent)
				foreach (CanvasGroup g in t.gameObject.GetComponents<CanvasGroup>())
					if (g.enabled && !g.blocksRaycasts) return false;
			PointerEventData data = new PointerEventData(EventSystem.current) { position = Input.mousePosition, pointerPress = target };
			bool handled = false;
			handled |= Execute<IPointerDownHandler>(target, h => h.OnPointerDown(data));
			handled |= Execute<IPointerUpHandler>(target, h => h.OnPointerUp(data));
			handled |= Execute<IPointerClickHandler>(target, h => h.OnPointerClick(data));
			Loop.FlushActivations();
			Loop.ProcessDestroys();
			return handled;
		}

		/// <summary>A finger put down on the object and held (<paramref name="down"/>), or lifted from it: the
		/// pointer-down or pointer-up reaches the nearest object up the hierarchy that handles it.</summary>
		public static bool Press(GameObject target, bool down)
		{
			if (target == null || !target.activeInHierarchy) return false;
			PointerEventData data = new PointerEventData(EventSystem.current) { position = Input.mousePosition, pointerPress = target };
			bool handled = down ? Execute<IPointerDownHandler>(target, h => h.OnPointerDown(data)) : Execute<IPointerUpHandler>(target, h => h.OnPointerUp(data));
			Loop.FlushActivations();
			return handled;
		}

		/// <summary>The finger held on the object moves to the screen position.</summary>
		public static bool Drag(GameObject target, Vector2 position)
		{
			if (target == null || !target.activeInHierarchy) return false;
			PointerEventData data = new PointerEventData(EventSystem.current) { position = position, delta = position - (Vector2)Input.mousePosition, pointerPress = target };
			Input.mousePosition = position;
			bool handled = Execute<IDragHandler>(target, h => h.OnDrag(data));
			Loop.FlushActivations();
			return handled;
		}

		/// <summary>A finger drags the slider's handle to the value, through the values between, and lets go.</summary>
		public static bool Slide(GameObject target, float value)
		{
			UI.Slider slider = target != null ? target.GetComponent<UI.Slider>() : null;
			if (slider == null || !target.activeInHierarchy || !slider.IsInteractable()) return false;
			Press(target, true);
			float from = slider.value;
			for (int step = 1; step <= 10; step++) slider.value = Mathf.Lerp(from, value, step / 10f);
			Press(target, false);
			return true;
		}

		static bool Execute<T>(GameObject target, Action<T> call) where T : class
		{
			for (Transform t = target.transform; t != null; t = t.parent)
			{
				List<T> handlers = new List<T>();
				foreach (Component c in t.gameObject.GetComponents<Component>())
					if (c is T h && (!(c is Behaviour b) || b.isActiveAndEnabled)) handlers.Add(h);
				if (handlers.Count == 0) continue;
				foreach (T h in handlers)
				{
					try { call(h); }
					catch (Exception e) { Loop.LogException(e); }
				}
				return true;
			}
			return false;
		}

		/// <summary>An object by its path from a root ("Canvas/Panel/Button"), or else by a path from any object
		/// with the first name; inactive ones too.</summary>
		public static GameObject Find(string path)
		{
			string[] parts = path.Trim('/').Split(new[] { '/' }, 2);
			GameObject fallback = null;
			foreach (GameObject go in Loop.gameObjects.ToArray())
			{
				if (go.m_Destroyed || go.name != parts[0]) continue;
				Transform t = parts.Length == 1 ? go.transform : go.transform.Find(parts[1]);
				if (t == null) continue;
				if (go.transform.parent == null) return t.gameObject;
				if (fallback == null) fallback = t.gameObject;
			}
			return fallback;
		}

		/// <summary>The project's layer collision matrix: colliders on these two layers never meet.</summary>
		public static void IgnoreLayers(string layer1, string layer2)
		{
			Physics.s_IgnoredLayers.Add(Physics.LayerPair(LayerMask.NameToLayer(layer1), LayerMask.NameToLayer(layer2)));
		}

		/// <summary>What Unity does when the player ends: PlayerPrefs are written.</summary>
		public static void Shutdown() { PlayerPrefs.Save(); }


		/// <summary>Everything back to a fresh start: objects, scenes, prefabs, time, input, PlayerPrefs (re-read).</summary>
		public static void Reset()
		{
			bool echo = EchoLog;
			EchoLog = false;
			SceneManager.registered.Clear();
			s_Prefabs.Clear();
			s_PrefabPrefixes.Clear();
			s_PrefabAssets.Clear();
			Loop.Reset();
			EchoLog = echo;
			SceneManager.Reset();
			Resources.Reset();
			Time.Reset();
			Input.Reset();
			Physics.Reset();
			QualitySettings.Reset();
			PlayerPrefs.Forget();
			Random.InitState(0);
			AudioListener.pause = false;
			Application.targetFrameRate = -1;
			EventSystem.current = null;
			RenderTexture.active = null;
			Log.Clear();
			QuitRequested = false;
		}
	}
}
