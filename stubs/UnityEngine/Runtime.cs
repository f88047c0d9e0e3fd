// Stand-in for Unity's engine: Time, Debug, Application, PlayerPrefs, Resources, Screen and settings.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		static float s_DeltaTime, s_UnscaledDeltaTime;
		internal static bool inFixedStep;
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		/// <summary>
		/// During a fixed step this gives the fixed step scaled by timeScale, unlike Unity, where
		/// deltaTime inside FixedUpdate equals fixedDeltaTime.
		/// </summary>
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime * timeScale : s_DeltaTime; } }
		/// <summary>
		/// This stays 0 because only Reset ever sets it, unlike Unity, where it advances with each
		/// fixed step.
		/// </summary>
		public static float fixedTime { get; private set; }
		public static float unscaledDeltaTime { get { return s_UnscaledDeltaTime; } }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		static float s_LevelLoadTime;

		internal static void BeginFrame(float step)
		{
			frameCount++;
			s_UnscaledDeltaTime = step;
			s_DeltaTime = step * timeScale;
			time += s_DeltaTime;
			realtimeSinceStartup += step;
		}
		internal static void LevelLoaded() { s_LevelLoadTime = time; }
		internal static void Reset()
		{
			timeScale = 1f; fixedDeltaTime = 0.02f; s_DeltaTime = 0f; s_UnscaledDeltaTime = 0f;
			time = 0f; realtimeSinceStartup = 0f; frameCount = 0; fixedTime = 0f; s_LevelLoadTime = 0f;
			inFixedStep = false;
		}
	}

	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

	public static class Debug
	{
		/// <summary>
		/// This is always false here, unlike Unity, where it is true in the editor and in
		/// development builds.
		/// </summary>
		public static bool isDebugBuild { get { return false; } }
		public static void Log(object message) { EngineHost.Write(LogType.Log, message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { EngineHost.Write(LogType.Warning, message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { EngineHost.Write(LogType.Error, message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception e) { Loop.LogException(e); }
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
		LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17, WSAPlayerX86 = 18, WSAPlayerX64 = 19, WSAPlayerARM = 20
	}
	public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

	public static class Application
	{
		public static string persistentDataPath
		{
			get
			{
				// The folder comes from an environment variable or the user's home folder and is
				// created on each read, unlike Unity, which picks a platform-specific path from
				// the company and product names.
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir))
					dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "game-data");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
		/// <summary>
		/// This stub always reports a Linux player.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		/// <summary>
		/// This is always true in this stub, so edit-mode branches never run.
		/// </summary>
		public static bool isPlaying { get { return true; } }
		public static int targetFrameRate { get; set; } = -1;
		public static string productName { get; set; } = "Game";
		public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.BelowNormal;
		/// <summary>
		/// No browser is opened in this stub; the URL is only logged.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
		/// <summary>
		/// Quit only raises the host's flag here, and whatever the host does with that flag decides
		/// when the loop stops.
		/// </summary>
		public static void Quit() { EngineHost.QuitRequested = true; }
	}

	/// <summary>Kept in memory, written by Save() to a file in persistentDataPath and read back at start.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_Values;
		const string FileName = "playerprefs.txt";

		static Dictionary<string, object> Values
		{
			get
			{
				if (s_Values == null) Load();
				return s_Values;
			}
		}

		internal static void Load()
		{
			s_Values = new Dictionary<string, object>();
			string path = Path.Combine(Application.persistentDataPath, FileName);
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3) continue;
				string key = Unescape(parts[1]), value = Unescape(parts[2]);
				switch (parts[0])
				{
					case "i": s_Values[key] = int.Parse(value, CultureInfo.InvariantCulture); break;
					case "f": s_Values[key] = float.Parse(value, CultureInfo.InvariantCulture); break;
					default: s_Values[key] = value; break;
				}
			}
		}
		internal static void Forget() { s_Values = null; }

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 >= s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}

		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in Values)
			{
				string type = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
				string value = pair.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
				sb.Append(type).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(value)).Append('\n');
			}
			File.WriteAllText(Path.Combine(Application.persistentDataPath, FileName), sb.ToString());
		}

		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value ?? string.Empty; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return Values.TryGetValue(key, out v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { object v; return Values.TryGetValue(key, out v) && v is float f ? f : defaultValue; }
		public static string GetString(string key) { return GetString(key, string.Empty); }
		public static string GetString(string key, string defaultValue) { object v; return Values.TryGetValue(key, out v) && v is string s ? s : defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void DeleteAll() { Values.Clear(); }
	}

	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;
		public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? string.Empty); }
		internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
		public string text
		{
			get
			{
				int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
			}
		}
		public byte[] bytes { get { return (byte[])m_Bytes.Clone(); } }
		public override string ToString() { return text; }
	}

	/// <summary>Text assets from the shipped data files, prefabs from the host, blank placeholders for art.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
		internal static void Reset() { s_Cache.Clear(); }

		internal static string DataFolder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		static string FindDataFile(string path)
		{
			string full = Path.Combine(DataFolder, path);
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			string name = Path.GetFileName(full);
			foreach (string file in Directory.GetFiles(dir))
				if (Path.GetFileNameWithoutExtension(file) == name || Path.GetFileName(file) == name) return file;
			return null;
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = systemTypeInstance.Name + ":" + path;
			Object cached;
			if (s_Cache.TryGetValue(key, out cached) && cached) return cached;
			Object result = null;
			if (systemTypeInstance.IsAssignableFrom(typeof(GameObject))) result = EngineHost.LoadPrefab(path);
			if (result == null && systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
			{
				string file = FindDataFile(path);
				if (file != null) result = new TextAsset(File.ReadAllBytes(file));
			}
			if (result == null && systemTypeInstance != typeof(GameObject) && systemTypeInstance != typeof(TextAsset))
			{
				// No art ships: a path that names no data file or prefab comes back as a blank placeholder.
				Type artType = systemTypeInstance == typeof(Object) ? typeof(Material) : systemTypeInstance;
				if (!artType.IsAbstract && typeof(Object).IsAssignableFrom(artType))
					result = (Object)Activator.CreateInstance(artType, true);
			}
			if (result == null) return null;
			if (!(result is GameObject)) result.name = Path.GetFileName(path);
			s_Cache[key] = result;
			return result;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The size can be set in this stub, unlike Unity, where Screen.width and Screen.height are
		/// read-only.
		/// </summary>
		public static int width { get; set; } = 1920;
		public static int height { get; set; } = 1080;
		public static int sleepTimeout { get; set; }
	}
	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class SystemInfo
	{
		/// <summary>
		/// This stub reports fixed hardware figures whatever the machine has.
		/// </summary>
		public static int systemMemorySize { get { return 8192; } }
		public static int graphicsMemorySize { get { return 2048; } }
		public static int processorCount { get { return 4; } }
	}

	public enum AnisotropicFiltering { Disable = 0, Enable = 1, ForceEnable = 2 }

	/// <summary>Seven levels as the player's quality list; the last one, 6, is the automatic choice.</summary>
	public static class QualitySettings
	{
		static int s_Level = 6;
		public static int GetQualityLevel() { return s_Level; }
		public static void SetQualityLevel(int index) { SetQualityLevel(index, true); }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { s_Level = Mathf.Clamp(index, 0, 6); }
		public static float shadowDistance { get; set; } = 150f;
		public static int masterTextureLimit { get; set; }
		public static AnisotropicFiltering anisotropicFiltering { get; set; } = AnisotropicFiltering.Enable;
		public static int antiAliasing { get; set; }
		public static int vSyncCount { get; set; } = 1;
		internal static void Reset() { s_Level = 6; shadowDistance = 150f; masterTextureLimit = 0; anisotropicFiltering = AnisotropicFiltering.Enable; antiAliasing = 0; vSyncCount = 1; }
	}

	/// <summary>
	/// No cache is cleared in this stub; the call always reports success.
	/// </summary>
	public static class Caching { public static bool CleanCache() { return true; } }

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Method)] public sealed class ImageEffectOpaque : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3; }
	}
	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public abstract class PropertyAttribute : Attribute { public int order { get; set; } }
	public sealed class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
	public sealed class TooltipAttribute : PropertyAttribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Class | AttributeTargets.Struct, Inherited = true, AllowMultiple = true)]
	public sealed class SpaceAttribute : PropertyAttribute { public readonly float height; public SpaceAttribute() { height = 8f; } public SpaceAttribute(float height) { this.height = height; } }
	public sealed class ColorUsageAttribute : PropertyAttribute
	{
		public readonly bool showAlpha, hdr;
		public ColorUsageAttribute(bool showAlpha) { this.showAlpha = showAlpha; }
		public ColorUsageAttribute(bool showAlpha, bool hdr) { this.showAlpha = showAlpha; this.hdr = hdr; }
		public ColorUsageAttribute(bool showAlpha, bool hdr, float minBrightness, float maxBrightness, float minExposureValue, float maxExposureValue) { this.showAlpha = showAlpha; this.hdr = hdr; }
	}
}
