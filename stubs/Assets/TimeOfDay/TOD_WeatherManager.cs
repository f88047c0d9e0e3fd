// Stand-in for the Time of Day sky asset: TOD_WeatherManager, the atmosphere, cloud and rain settings the game sets and reads.
using UnityEngine;

/// <summary>Holds the weather as set; tod_Camera is the sky camera the rain follows.</summary>
public class TOD_WeatherManager : MonoBehaviour
{
	public enum AtmosphereType
	{
		Clear,
		Storm
	}

	public enum CloudType
	{
		None,
		Few,
		Scattered,
		Broken,
		Overcast
	}

	public enum RainType
	{
		None,
		Light,
		Medium,
		Heavy
	}

	public AtmosphereType Atmosphere = AtmosphereType.Clear;
	public CloudType Clouds = CloudType.None;
	public RainType Rain = RainType.None;
	public TOD_Camera tod_Camera;
}
