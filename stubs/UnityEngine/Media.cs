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
		public float length { get; set; } = 1f;
		public int frequency { get; set; } = 44100;
		public int channels { get; set; } = 1;
		public int samples { get { return (int)(length * frequency); } }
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
		public int priority { get; set; } = 128;
		public float panStereo { get; set; }
		public AudioRolloffMode rolloffMode { get; set; }
		public float time { get; set; }
		public bool ignoreListenerPause { get; set; }
		public bool isPlaying { get { return m_Playing && !(AudioListener.pause && !ignoreListenerPause); } }
		public void Play() { m_Playing = true; time = 0f; }
		public void Play(ulong delay) { Play(); }
		public void PlayDelayed(float delay) { Play(); }
		public void Stop() { m_Playing = false; time = 0f; }
		public void Pause() { m_Playing = false; }
		public void UnPause() { m_Playing = true; }
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float volumeScale) { }
		public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
		public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume) { }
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
		public float length { get; set; } = 1f;
		public float frameRate { get; set; } = 60f;
		public WrapMode wrapMode { get; set; }
		public bool legacy { get; set; } = true;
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
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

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
		public float normalizedSpeed { get { return length > 0f ? speed / length : 0f; } set { speed = value * length; } }
	}

	public class Animation : Behaviour, IEnumerable, ITicking
	{
		readonly List<AnimationState> m_States = new List<AnimationState>();
		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }
		public bool animatePhysics { get; set; }

		public AnimationState this[string name] { get { return m_States.Find(s => s.name == name); } }
		public IEnumerator GetEnumerator() { return new List<AnimationState>(m_States).GetEnumerator(); }
		public int GetClipCount() { return m_States.Count; }
		public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s == null ? null : s.clip; }
		public void AddClip(AnimationClip c, string newName)
		{
			RemoveClip(newName);
			m_States.Add(new AnimationState { clip = c, name = newName, wrapMode = wrapMode });
			if (clip == null) clip = c;
		}
		/// <summary>A clip cut from the frames firstFrame..lastFrame of another.</summary>
		public void AddClip(AnimationClip c, string newName, int firstFrame, int lastFrame)
		{
			AnimationClip cut = new AnimationClip { name = newName, frameRate = c.frameRate, length = Mathf.Max(0, lastFrame - firstFrame) / c.frameRate };
			AddClip(cut, newName);
		}
		public void RemoveClip(string clipName) { m_States.RemoveAll(s => s.name == clipName); }
		public bool isPlaying { get { return m_States.Exists(s => s.enabled); } }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

		public bool Play() { return clip != null && Play(Default()); }
		public bool Play(PlayMode mode) { return Play(); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState s = this[animation];
			if (s == null) { Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
			foreach (AnimationState other in m_States)
				if (other != s && (mode == PlayMode.StopAll || other.layer == s.layer)) { other.enabled = false; other.time = 0f; }
			s.enabled = true; s.weight = 1f;
			if (s.speed >= 0f && s.time >= s.length) s.time = 0f;
			return true;
		}
		string Default() { AnimationState s = m_States.Find(x => x.clip == clip); return s == null ? clip.name : s.name; }
		public void CrossFade(string animation) { Play(animation, PlayMode.StopSameLayer); }
		public void CrossFade(string animation, float fadeLength) { Play(animation, PlayMode.StopSameLayer); }
		public void Blend(string animation) { AnimationState s = this[animation]; if (s != null) s.enabled = true; }
		public void Blend(string animation, float targetWeight) { AnimationState s = this[animation]; if (s != null) { s.enabled = true; s.weight = targetWeight; } }
		public void Stop() { foreach (AnimationState s in m_States) { s.enabled = false; s.time = 0f; } }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.enabled = false; s.time = 0f; } }
		public void Rewind() { foreach (AnimationState s in m_States) s.time = 0f; }
		public void Rewind(string name) { AnimationState s = this[name]; if (s != null) s.time = 0f; }
		public void Sample() { }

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
				if (mode == WrapMode.Loop || mode == WrapMode.PingPong) s.time = length > 0f ? Mathf.Repeat(s.time, length) : 0f;
				else if (mode != WrapMode.ClampForever) { s.enabled = false; s.time = s.speed >= 0f ? length : 0f; }
			}
		}
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> m_Params = new Dictionary<string, object>();
		public float speed { get; set; } = 1f;
		public void SetBool(string n, bool v) { m_Params[n] = v; }
		public bool GetBool(string n) { object v; return m_Params.TryGetValue(n, out v) && (bool)v; }
		public void SetFloat(string n, float v) { m_Params[n] = v; }
		public float GetFloat(string n) { object v; return m_Params.TryGetValue(n, out v) ? (float)v : 0f; }
		public void SetInteger(string n, int v) { m_Params[n] = v; }
		public void SetTrigger(string n) { m_Params[n] = true; }
		public void Play(string stateName) { m_Params["@state"] = stateName; }
	}

	public enum ParticleSystemSimulationSpace { Local = 0, World = 1 }
	public enum ParticleSystemStopBehavior { StopEmittingAndClear = 0, StopEmitting = 1 }

	public class ParticleSystem : Component, ITicking
	{
		public struct MinMaxCurve
		{
			public float constant, constantMin, constantMax;
			public MinMaxCurve(float constant) { this.constant = constant; constantMin = constant; constantMax = constant; }
			public MinMaxCurve(float min, float max) { constant = max; constantMin = min; constantMax = max; }
			public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
		}
		public struct MinMaxGradient
		{
			public Color color;
			public MinMaxGradient(Color color) { this.color = color; }
			public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
		}
		public struct MainModule
		{
			internal ParticleSystem m_System;
			public MinMaxCurve startSize { get { return m_System.m_StartSize; } set { m_System.m_StartSize = value; } }
			public MinMaxCurve startSpeed { get { return m_System.m_StartSpeed; } set { m_System.m_StartSpeed = value; } }
			public MinMaxCurve startLifetime { get { return m_System.m_StartLifetime; } set { m_System.m_StartLifetime = value; } }
			public MinMaxGradient startColor { get { return m_System.m_StartColor; } set { m_System.m_StartColor = value; } }
			public int maxParticles { get { return m_System.m_MaxParticles; } set { m_System.m_MaxParticles = Math.Max(0, value); } }
			public bool loop { get { return m_System.m_Loop; } set { m_System.m_Loop = value; } }
			public float duration { get { return m_System.m_Duration; } set { m_System.m_Duration = value; } }
			public bool playOnAwake { get { return m_System.m_PlayOnAwake; } set { m_System.m_PlayOnAwake = value; } }
			public MinMaxCurve gravityModifier { get { return m_System.m_Gravity; } set { m_System.m_Gravity = value; } }
			public ParticleSystemSimulationSpace simulationSpace { get { return m_System.m_Space; } set { m_System.m_Space = value; } }
			public float simulationSpeed { get { return m_System.m_SimulationSpeed; } set { m_System.m_SimulationSpeed = value; } }
		}
		public struct EmissionModule
		{
			internal ParticleSystem m_System;
			public bool enabled { get { return m_System.m_EmissionEnabled; } set { m_System.m_EmissionEnabled = value; } }
			public MinMaxCurve rateOverTime { get { return m_System.m_Rate; } set { m_System.m_Rate = value; } }
			public MinMaxCurve rate { get { return m_System.m_Rate; } set { m_System.m_Rate = value; } }
			public float rateOverTimeMultiplier { get { return m_System.m_Rate.constant; } set { m_System.m_Rate = value; } }
		}

		internal MinMaxCurve m_StartSize = 1f, m_StartSpeed = 5f, m_StartLifetime = 5f, m_Rate = 10f, m_Gravity = 0f;
		internal MinMaxGradient m_StartColor = Color.white;
		internal int m_MaxParticles = 1000;
		internal bool m_Loop = true, m_PlayOnAwake = true, m_EmissionEnabled = true, m_Playing;
		internal float m_Duration = 5f, m_SimulationSpeed = 1f, m_Time, m_Emitted;
		internal ParticleSystemSimulationSpace m_Space;
		int m_Count;

		public MainModule main { get { return new MainModule { m_System = this }; } }
		public EmissionModule emission { get { return new EmissionModule { m_System = this }; } }
		public float startSize { get { return m_StartSize.constant; } set { m_StartSize = value; } }
		public float startSpeed { get { return m_StartSpeed.constant; } set { m_StartSpeed = value; } }
		public float startLifetime { get { return m_StartLifetime.constant; } set { m_StartLifetime = value; } }
		public Color startColor { get { return m_StartColor.color; } set { m_StartColor = value; } }
		public int maxParticles { get { return m_MaxParticles; } set { m_MaxParticles = value; } }
		public float emissionRate { get { return m_Rate.constant; } set { m_Rate = value; } }
		public bool enableEmission { get { return m_EmissionEnabled; } set { m_EmissionEnabled = value; } }
		public bool loop { get { return m_Loop; } set { m_Loop = value; } }
		public float duration { get { return m_Duration; } }
		public float time { get { return m_Time; } set { m_Time = value; } }
		public bool isPlaying { get { return m_Playing; } }
		public bool isStopped { get { return !m_Playing && m_Count == 0; } }
		public bool isEmitting { get { return m_Playing && m_EmissionEnabled; } }
		public int particleCount { get { return m_Count; } }

		public void Play() { Play(true); }
		public void Play(bool withChildren)
		{
			m_Playing = true;
			if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) if (p != this) p.m_Playing = true;
		}
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { Stop(withChildren, ParticleSystemStopBehavior.StopEmitting); }
		public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
		{
			m_Playing = false; m_Time = 0f;
			if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear) m_Count = 0;
			if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) if (p != this) p.Stop(false, stopBehavior);
		}
		public void Pause() { m_Playing = false; }
		public void Clear() { m_Count = 0; }
		public void Clear(bool withChildren) { m_Count = 0; }
		public void Emit(int count) { m_Count = Math.Min(m_MaxParticles, m_Count + count); }
		public void Simulate(float t) { ((ITicking)this).Tick(t); }

		/// <summary>Counts particles born at the emission rate and dying after their lifetime.</summary>
		void ITicking.Tick(float dt)
		{
			dt *= m_SimulationSpeed;
			if (m_Count > 0 && m_StartLifetime.constant > 0f)
				m_Count = Math.Max(0, m_Count - (int)Math.Ceiling(m_Count * dt / m_StartLifetime.constant));
			if (!m_Playing) return;
			m_Time += dt;
			if (m_Time >= m_Duration) { if (m_Loop) m_Time %= Math.Max(m_Duration, 1e-4f); else { m_Playing = false; return; } }
			if (!m_EmissionEnabled) return;
			m_Emitted += m_Rate.constant * dt;
			int born = (int)m_Emitted;
			m_Emitted -= born;
			m_Count = Math.Min(m_MaxParticles, m_Count + born);
		}
	}

	public class AndroidJavaObject : IDisposable
	{
		internal readonly string m_ClassName;
		public AndroidJavaObject(string className, params object[] args) { m_ClassName = className; }
		public void Call(string methodName, params object[] args) { Debug.Log(m_ClassName + "." + methodName + " (no Android runtime here)"); }
		public T Call<T>(string methodName, params object[] args) { Call(methodName, args); return default(T); }
		public void CallStatic(string methodName, params object[] args) { Debug.Log(m_ClassName + "." + methodName + " (no Android runtime here)"); }
		public T CallStatic<T>(string methodName, params object[] args) { CallStatic(methodName, args); return default(T); }
		public T GetStatic<T>(string fieldName) { return default(T); }
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public class WWW
	{
		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
		public static string UnEscapeURL(string s) { return WebUtility.UrlDecode(s); }
	}
}

namespace UnityEngine.Networking
{
	public class UnityWebRequest { }
}
