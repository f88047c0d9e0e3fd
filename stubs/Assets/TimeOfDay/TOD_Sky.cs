// Stand-in for the Time of Day sky asset: TOD_Sky, the date and hour, day and night from the hour, and the objects the sky drives.
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The sky. Instance is the enabled sky (found in the scene when none has registered yet). Cycle
/// holds the date and the hour; the hour alone decides IsDay (from SunriseHour up to SunsetHour)
/// and the intensity of the sky's light. Components missing at Awake are made as children.
/// </summary>
public class TOD_Sky : MonoBehaviour
{
	const float SunriseHour = 6f;
	const float SunsetHour = 18f;

	static TOD_Sky s_Instance;

	public static TOD_Sky Instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType<TOD_Sky>();
			}
			return s_Instance;
		}
	}

	public TOD_CycleParameters Cycle = new TOD_CycleParameters();
	public TOD_Components Components = new TOD_Components();

	/// <summary>The hour, wrapped into 0..24.</summary>
	float DayHour
	{
		get { return Mathf.Repeat(Cycle.Hour, 24f); }
	}

	public bool IsDay
	{
		get { return DayHour >= SunriseHour && DayHour < SunsetHour; }
	}

	public bool IsNight
	{
		get { return !IsDay; }
	}

	/// <summary>
	/// Applies sky parameters given as text: one "Name=value" a line, names Cycle.Hour, Cycle.Day,
	/// Cycle.Month and Cycle.Year, numbers in invariant culture. Blank lines and lines starting
	/// with '#' are skipped; a line that names nothing the sky has is logged and skipped.
	/// </summary>
	public void LoadParameters(string text)
	{
		if (text == null)
		{
			return;
		}
		foreach (string raw in text.Split('\n'))
		{
			string line = raw.Trim();
			if (line.Length == 0 || line[0] == '#')
			{
				continue;
			}
			int eq = line.IndexOf('=');
			string key = eq < 0 ? line : line.Substring(0, eq).Trim();
			string value = eq < 0 ? string.Empty : line.Substring(eq + 1).Trim();
			float f;
			int i;
			if (key == "Cycle.Hour" && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
			{
				Cycle.Hour = f;
			}
			else if (key == "Cycle.Day" && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
			{
				Cycle.Day = i;
			}
			else if (key == "Cycle.Month" && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
			{
				Cycle.Month = i;
			}
			else if (key == "Cycle.Year" && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
			{
				Cycle.Year = i;
			}
			else
			{
				Debug.LogWarning("TOD_Sky: sky parameter line not understood: " + line);
			}
		}
		UpdateLight();
	}

	void Awake()
	{
		if (Cycle == null)
		{
			Cycle = new TOD_CycleParameters();
		}
		if (Components == null)
		{
			Components = new TOD_Components();
		}
		if (Components.Light == null)
		{
			Components.Light = NewChild("Light").AddComponent<Light>();
			Components.Light.type = LightType.Directional;
		}
		if (Components.ReflectionProbe == null)
		{
			Components.ReflectionProbe = NewChild("ReflectionProbe").AddComponent<ReflectionProbe>();
		}
		if (Components.BillboardTransform == null)
		{
			Components.BillboardTransform = NewChild("Billboards").transform;
		}
		UpdateLight();
	}

	GameObject NewChild(string childName)
	{
		GameObject child = new GameObject(childName);
		child.transform.SetParent(transform, false);
		return child;
	}

	void OnEnable()
	{
		s_Instance = this;
	}

	void OnDisable()
	{
		if (s_Instance == this)
		{
			s_Instance = null;
		}
	}

	void Update()
	{
		UpdateLight();
	}

	/// <summary>
	/// The sun's height follows a half sine from sunrise to sunset (1 at noon); the light's
	/// intensity is that height by day and 0 by night.
	/// </summary>
	void UpdateLight()
	{
		if (Components == null || Components.Light == null)
		{
			return;
		}
		float height = Mathf.Sin((DayHour - SunriseHour) / (SunsetHour - SunriseHour) * Mathf.PI);
		Components.Light.intensity = IsDay ? Mathf.Max(height, 0f) : 0f;
	}
}

/// <summary>The sky's date and hour of day (0 = midnight, 12 = noon).</summary>
[Serializable]
public class TOD_CycleParameters
{
	public float Hour = 12f;
	public int Day = 1;
	public int Month = 1;
	public int Year = 2000;
}

/// <summary>The objects the sky drives: its light, its reflection probe and the billboards' parent.</summary>
[Serializable]
public class TOD_Components
{
	public Light Light;
	public ReflectionProbe ReflectionProbe;
	public Transform BillboardTransform;
}
