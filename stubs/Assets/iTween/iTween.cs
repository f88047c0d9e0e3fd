// Stand-in for the iTween animation asset: MoveTo and RotateTo tween an object to a target over time, as frames run.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A tween is an iTween component added to the object; its Update moves or turns the object from
/// where it stood at the tween's Start to the target. Arguments come in a Hash, keys matched
/// without regard to case: "position" (MoveTo) or "rotation" (RotateTo, Euler angles, each axis
/// the short way round), both in world space; "time" in seconds (default 1); "loopType" "none",
/// "loop" or "pingPong" (default none); "easeType" an EaseType or its name (default linear). A new
/// tween of the same kind on an object replaces the running one.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear
	}

	enum Kind
	{
		Move,
		Rotate
	}

	enum LoopKind
	{
		none,
		loop,
		pingPong
	}

	Kind kind;
	Vector3 from;
	Vector3 to;
	float time = 1f;
	LoopKind loop = LoopKind.none;
	EaseType ease = EaseType.linear;
	float percentage;
	bool reverse;
	bool stopped;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(args.Length / 2);
		if (args.Length % 2 != 0)
		{
			Debug.LogError("Tween Error: Hash requires an even number of arguments!");
			return null;
		}
		for (int i = 0; i < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Move, "position");
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Rotate, "rotation");
	}

	static void Launch(GameObject target, Hashtable args, Kind kind, string targetKey)
	{
		if (target == null || args == null)
		{
			return;
		}
		object goal = Find(args, targetKey);
		if (!(goal is Vector3))
		{
			Debug.LogError("iTween Error: " + kind + "To needs a Vector3 \"" + targetKey + "\".");
			return;
		}
		foreach (iTween running in target.GetComponents<iTween>())
		{
			if (running.kind == kind && !running.stopped)
			{
				running.Stop();
			}
		}

		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.to = (Vector3)goal;
		object value = Find(args, "time");
		if (value != null)
		{
			tween.time = Convert.ToSingle(value);
		}
		value = Find(args, "looptype");
		if (value != null)
		{
			LoopKind parsed;
			if (Enum.TryParse(value.ToString(), true, out parsed))
			{
				tween.loop = parsed;
			}
			else
			{
				Debug.LogError("iTween Error: unknown loopType " + value + ".");
			}
		}
		value = Find(args, "easetype");
		if (value != null)
		{
			EaseType parsed;
			if (value is EaseType)
			{
				tween.ease = (EaseType)value;
			}
			else if (Enum.TryParse(value.ToString(), true, out parsed))
			{
				tween.ease = parsed;
			}
			else
			{
				Debug.LogError("iTween Error: unknown easeType " + value + ".");
			}
		}
	}

	static object Find(Hashtable args, string key)
	{
		foreach (DictionaryEntry entry in args)
		{
			if (string.Equals(entry.Key as string, key, StringComparison.OrdinalIgnoreCase))
			{
				return entry.Value;
			}
		}
		return null;
	}

	void Stop()
	{
		stopped = true;
		Destroy(this);
	}

	void Start()
	{
		from = kind == Kind.Move ? transform.position : transform.eulerAngles;
		if (kind == Kind.Rotate)
		{
			// Each axis goes the short way round: the target becomes the start plus the signed
			// difference of at most 180 degrees.
			to = new Vector3(
				from.x + Mathf.DeltaAngle(from.x, to.x),
				from.y + Mathf.DeltaAngle(from.y, to.y),
				from.z + Mathf.DeltaAngle(from.z, to.z));
		}
	}

	void Update()
	{
		if (stopped)
		{
			return;
		}
		float step = time > 0f ? Time.deltaTime / time : 1f;
		percentage += reverse ? -step : step;
		bool finished = false;
		if (!reverse && percentage >= 1f)
		{
			switch (loop)
			{
				case LoopKind.none:
					percentage = 1f;
					finished = true;
					break;
				case LoopKind.loop:
					percentage = Mathf.Repeat(percentage, 1f);
					break;
				case LoopKind.pingPong:
					percentage = Mathf.Max(2f - percentage, 0f);
					reverse = true;
					break;
			}
		}
		else if (reverse && percentage <= 0f)
		{
			percentage = Mathf.Min(-percentage, 1f);
			reverse = false;
		}
		Apply(Ease(ease, percentage));
		if (finished)
		{
			Stop();
		}
	}

	/// <summary>The eased fraction of the way; linear, the only ease, is the fraction itself.</summary>
	static float Ease(EaseType type, float t)
	{
		return t;
	}

	void Apply(float t)
	{
		Vector3 value = Vector3.LerpUnclamped(from, to, t);
		if (kind == Kind.Move)
		{
			transform.position = value;
		}
		else
		{
			transform.eulerAngles = value;
		}
	}
}
