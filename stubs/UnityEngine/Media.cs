// Stand-in for Unity's engine: audio, legacy animation and particle systems keep the state the scripts set;
// Play makes them play, an animation's time runs with the frames and reports its clips' lengths.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;

namespace UnityEngine
{
	interface ITicking { void Tick(float dt); }

	public class AudioClip : Object
	{
		/// <summary>
		/// The length is settable and starts at 1 second, while Unity's AudioClip.length is
		/// read-only and comes from the clip's sample data.
		/// </summary>
		public float length { get; set; } = 1f;
	}
	public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }

	public class AudioSource : Behaviour, ITicking
	{
		bool m_Playing;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float spatialBlend { get; set; }
		public float dopplerLevel { get; set; } = 1f;
		public float minDistance { get; set; } = 1f;
		public float maxDistance { get; set; } = 500f;
		public float spread { get; set; }
		public AudioRolloffMode rolloffMode { get; set; }
		public float time { get; set; }
		public bool isPlaying { get { return m_Playing && !AudioListener.pause; } }
		public void Play() { m_Playing = true; time = 0f; }
		/// <summary>
		/// The delay is ignored and playback starts at once, while Unity's Play(ulong) holds the
		/// start back by that many samples.
		/// </summary>
		public void Play(ulong delay) { Play(); }
		public void Stop() { m_Playing = false; time = 0f; }
		void ITicking.Tick(float dt)
		{
			if (!m_Playing || AudioListener.pause || !enabled) return;
			time += dt * Mathf.Abs(pitch);
			float length = clip != null ? clip.length : 0f;
			if (time < length) return;
			if (loop && length > 0f) time %= length; else { m_Playing = false; time = 0f; }
		}
	}

	public class AudioListener : Behaviour
	{
		public static bool pause { get; set; }
		public static float volume { get; set; } = 1f;
	}

	public class AnimationClip : Object
	{
		/// <summary>
		/// The length is settable and is 1 second unless set, while Unity's AnimationClip.length is
		/// read-only and taken from the clip's keys.
		/// </summary>
		public float length { get; set; } = 1f;
		public float frameRate { get; set; } = 60f;
		public WrapMode wrapMode { get; set; }
	}

	public class TrackedReference
	{
		public static bool operator ==(TrackedReference x, TrackedReference y) { return ReferenceEquals(x, y); }
		public static bool operator !=(TrackedReference x, TrackedReference y) { return !ReferenceEquals(x, y); }
		public static implicit operator bool(TrackedReference exists) { return !ReferenceEquals(exists, null); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
	}

	public enum AnimationBlendMode { Blend = 0, Additive = 1 }

	public class AnimationState : TrackedReference
	{
		public AnimationClip clip { get; internal set; }
		public string name { get; set; }
		public bool enabled { get; set; }
		public float weight { get; set; }
		public float speed { get; set; } = 1f;
		public float time { get; set; }
		public int layer { get; set; }
		public WrapMode wrapMode { get; set; }
		public AnimationBlendMode blendMode { get; set; }
		public float length { get { return clip != null ? clip.length : 0f; } }
		public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
	}

	public class Animation : Behaviour, IEnumerable, ITicking
	{
		readonly List<AnimationState> m_States = new List<AnimationState>();
		public AnimationClip clip { get; set; }
		public WrapMode wrapMode { get; set; }

		public AnimationState this[string name] { get { return m_States.Find(s => s.name == name); } }
		public IEnumerator GetEnumerator() { return new List<AnimationState>(m_States).GetEnumerator(); }
		public void AddClip(AnimationClip c, string newName)
		{
			m_States.RemoveAll(s => s.name == newName);
			m_States.Add(new AnimationState { clip = c, name = newName, wrapMode = wrapMode });
			if (clip == null) clip = c;
		}
		/// <summary>A clip cut from the frames firstFrame..lastFrame of another.</summary>
		public void AddClip(AnimationClip c, string newName, int firstFrame, int lastFrame)
		{
			AnimationClip cut = new AnimationClip { name = newName, frameRate = c.frameRate, length = Mathf.Max(0, lastFrame - firstFrame) / c.frameRate };
			AddClip(cut, newName);
		}
		public bool isPlaying { get { return m_States.Exists(s => s.enabled); } }

		public bool Play() { return clip != null && Play(Default()); }
		/// <summary>Plays the state from its start, stopping the others of its layer.</summary>
		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null) { Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
			foreach (AnimationState other in m_States)
				if (other != s && other.layer == s.layer) { other.enabled = false; other.time = 0f; }
			s.enabled = true; s.weight = 1f;
			if (s.speed >= 0f && s.time >= s.length) s.time = 0f;
			return true;
		}
		string Default() { AnimationState s = m_States.Find(x => x.clip == clip); return s == null ? clip.name : s.name; }
		public void Stop() { foreach (AnimationState s in m_States) { s.enabled = false; s.time = 0f; } }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.enabled = false; s.time = 0f; } }

		void ITicking.Tick(float dt)
		{
			if (!enabled) return;
			foreach (AnimationState s in m_States)
			{
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				float length = s.length;
				WrapMode mode = s.wrapMode == WrapMode.Default ? wrapMode : s.wrapMode;
				bool past = s.speed >= 0f ? s.time >= length : s.time <= 0f;
				if (!past) continue;
				// PingPong wraps like Loop here and jumps back to the start, while Unity plays
				// every other pass backwards. A Once state stops with its time left at the end,
				// where Unity rewinds it to the start.
				if (mode == WrapMode.Loop || mode == WrapMode.PingPong) s.time = length > 0f ? Mathf.Repeat(s.time, length) : 0f;
				else if (mode != WrapMode.ClampForever) { s.enabled = false; s.time = s.speed >= 0f ? length : 0f; }
			}
		}
	}



	public class ParticleSystem : Component
	{
		public struct MinMaxCurve
		{
			public float constant;
			public MinMaxCurve(float constant) { this.constant = constant; }
			/// <summary>
			/// The minimum is dropped here, while Unity keeps both constants of a two-constants
			/// curve.
			/// </summary>
			public MinMaxCurve(float min, float max) { constant = max; }
			public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
		}
		public struct MainModule
		{
			internal ParticleSystem m_System;
			public MinMaxCurve startSize { get { return m_System.m_StartSize; } set { m_System.m_StartSize = value; } }
			public MinMaxCurve startSpeed { get { return m_System.m_StartSpeed; } set { m_System.m_StartSpeed = value; } }
			public int maxParticles { get { return m_System.m_MaxParticles; } set { m_System.m_MaxParticles = Math.Max(0, value); } }
		}
		public struct EmissionModule
		{
			internal ParticleSystem m_System;
			public MinMaxCurve rateOverTime { get { return m_System.m_Rate; } set { m_System.m_Rate = value; } }
		}

		internal MinMaxCurve m_StartSize = 1f, m_StartSpeed = 5f, m_Rate = 10f;
		internal int m_MaxParticles = 1000, m_Emitted;
		internal bool m_Playing;

		public MainModule main { get { return new MainModule { m_System = this }; } }
		public EmissionModule emission { get { return new EmissionModule { m_System = this }; } }
		public float startSize { get { return m_StartSize.constant; } set { m_StartSize = value; } }
		public float startSpeed { get { return m_StartSpeed.constant; } set { m_StartSpeed = value; } }
		public bool isPlaying { get { return m_Playing; } }

		public void Play() { m_Playing = true; foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) p.m_Playing = true; }
		public void Stop() { foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) p.m_Playing = false; }
		/// <summary>
		/// This only counts the particles and spawns none, unlike Unity.
		/// </summary>
		public void Emit(int count) { m_Emitted += count; }
	}

	public class AndroidJavaObject : IDisposable
	{
		internal readonly string m_ClassName;
		public AndroidJavaObject(string className, params object[] args) { m_ClassName = className; }
		/// <summary>
		/// This only logs the call, while Unity calls the static Java method through JNI.
		/// </summary>
		public void CallStatic(string methodName, params object[] args) { Debug.Log(m_ClassName + "." + methodName + " (no Android runtime here)"); }
		public T CallStatic<T>(string methodName, params object[] args) { CallStatic(methodName, args); return default(T); }
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public class WWW
	{
		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
	}
}

namespace UnityEngine.Networking
{
	public class UnityWebRequest { }
}
