/*
 * Drives the flight scene through its weather panel and world streaming. The first test sets hour,
 * storm, wind and turbulence in the pause menu, then checks that sky, weather manager, clouds,
 * aircraft facade, lights, audio and saved preferences all follow, and that the panel reopens with
 * the saved values. The second test checks that a mission's hour preset reaches both the menu sky
 * and the loaded GameScene. The third test moves the aircraft far away and back. It checks that
 * airport pieces unload and reload and that the world origin recentres on the aircraft.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class WeatherAndWorldTests : EngineTest
	{
		static string Text(string path) { return Find<TMP_Text>(path).text; }

		static void Click(string path) { Assert.True(EngineHost.Click(EngineHost.Find(path)), "nothing to click at " + path); }

		/// <summary>
		/// Counts only active objects in the scene whose name matches exactly, so clones and
		/// unloaded pieces are told apart by name.
		/// </summary>
		static int Count(string name)
		{
			return Object.FindObjectsOfType<Transform>().Count(t => t.name == name);
		}

		[Fact]
		public void WeatherAndHourSetInThePanelReachTheSkyTheCloudsAndTheAircraftAndAreKept()
		{
			Launch();
			EngineHost.RunFrames(60);
			TOD_Sky sky = TOD_Sky.Instance;
			// Sixty frames advance the clock by less than a tenth of an hour.
			Assert.InRange(sky.Cycle.Hour, 12f, 12.1f);
			Assert.False(Find<Light>("DayAndNight/StreetLights").enabled);
			Assert.True(Find<AudioSource>("DayAndNight/Birds").enabled);

			EngineHost.PressKey(KeyCode.Escape);
			EngineHost.Frame();
			Click("HUD-Pause/Weather");
			Assert.Equal("12", Text("HUD-Weather/Hour/Text"));
			Assert.Equal("PM", Text("HUD-Weather/AmPm/Text"));
			// Three steps down from 12 PM give 9. Toggling AM/PM then makes it 9 PM, which the sky
			// reads as hour 21.
			for (int i = 0; i < 3; i++) Click("HUD-Weather/Hour/Down");
			Click("HUD-Weather/AmPm");
			Click("HUD-Weather/Storm");
			Find<Slider>("HUD-Weather/WindSpeed").value = 0.5f;
			Find<Slider>("HUD-Weather/Turbulence").value = 0.5f;
			// A slider at its midpoint shows 22 kts and Moderate. The facade later receives 22 and
			// turbulence level 2.
			Assert.Equal("22 kts", Text("HUD-Weather/WindSpeed/Value"));
			Assert.Equal("Moderate", Text("HUD-Weather/Turbulence/Value"));
			Click("HUD-Weather/Ok");
			Assert.False(EngineHost.Find("HUD-Weather").activeSelf);
			Assert.Equal(1f, Time.timeScale);

			EngineHost.RunSeconds(3f);
			Assert.InRange(sky.Cycle.Hour, 21f, 21.1f);
			Assert.True(sky.IsNight);
			TOD_WeatherManager weather = sky.GetComponent<TOD_WeatherManager>();
			Assert.Equal(TOD_WeatherManager.AtmosphereType.Storm, weather.Atmosphere);
			Assert.Equal(TOD_WeatherManager.CloudType.Overcast, weather.Clouds);
			Assert.Equal(TOD_WeatherManager.RainType.Heavy, weather.Rain);
			Assert.Equal(10, Count("Cloud(Clone)"));
			Assert.Equal(22f, TGAircraftFacade.windSpeed);
			Assert.Equal(2f, TGAircraftFacade.turbulence);
			Assert.True(Find<Light>("DayAndNight/StreetLights").enabled);
			Assert.False(Find<AudioSource>("DayAndNight/Birds").enabled);
			Assert.Equal(1, Count("RainAudioSource"));
			// The saved hour keeps the 12-hour value 9 while the sky runs at 21, and the saved
			// weather after choosing Storm is 3.
			Assert.Equal(9, PlayerPrefs.GetInt("WEATHER_HOUR"));
			Assert.Equal(3, PlayerPrefs.GetInt("WEATHER_WEATHER"));

			EngineHost.PressKey(KeyCode.Escape);
			EngineHost.Frame();
			Click("HUD-Pause/Weather");
			Assert.Equal("9", Text("HUD-Weather/Hour/Text"));
			Assert.Equal("PM", Text("HUD-Weather/AmPm/Text"));
			Assert.Equal("Moderate", Text("HUD-Weather/Turbulence/Value"));
			// Escape closes only the weather panel and leaves the pause menu open.
			EngineHost.PressKey(KeyCode.Escape);
			EngineHost.Frame();
			Assert.False(EngineHost.Find("HUD-Weather").activeSelf);
			Assert.True(EngineHost.Find("HUD-Pause").activeSelf);
			AssertNoErrors();
		}

		[Fact]
		public void AMissionsHourPresetReachesTheFlightsSky()
		{
			OpenMenu();
			Assert.True(EngineHost.Click(EngineHost.Find("Canvas/Families/cezna172")));
			EngineHost.RunSeconds(2f);
			Assert.True(Find<Toggle>("Canvas/Missions/Content/mission_cezna172_1").isOn);
			// Selecting the family picks its first mission, which writes its hour preset of 10
			// before the sky reads it.
			Assert.Equal(10, PlayerPrefs.GetInt("WEATHER_HOUR"));
			Assert.InRange(TOD_Sky.Instance.Cycle.Hour, 10f, 10.1f);

			PlayerPrefs.SetString("SELECTED_MISSION_AIRCRAFT_PREFAB", "Aircraft/cessna172");
			BrilaNia.LoadScene("GameScene");
			// Waits at most 1200 frames for the scene switch.
			EngineHost.RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "GameScene", 1200);
			EngineHost.RunSeconds(2f);
			Assert.InRange(TOD_Sky.Instance.Cycle.Hour, 10f, 10.1f);
			AssertNoErrors();
		}

		[Fact]
		public void WorldPiecesComeInAndGoAsTheAircraftCrossesThemAndTheOriginFollowsIt()
		{
			Launch();
			EngineHost.RunFrames(120);
			Assert.NotNull(EngineHost.Find("TNCM/TNCM_Runway"));
			Assert.NotNull(EngineHost.Find("TNCM/TNCM_Buildings"));
			Assert.Equal(1, Object.FindObjectsOfType<RunwayLights>().Length);
			Assert.True(Count("casacinza") + Count("prediobig4") + Count("igreja") + Count("TREE02_LOD01") == 4);
			Assert.NotEmpty(Object.FindObjectsOfType<Transform>().Where(t => t.name.EndsWith("_Terrain")));

			// The offset to the destination is kept so it can be compared after the origin shift.
			Vector3 toDestination = TGGameManager.toAirport - TGAircraft.aircraftTransform.position;
			TGAircraft.aircraftTransform.position += new Vector3(15000f, 0f, 0f);
			EngineHost.RunFrames(10);
			// Within ten frames the origin is rebased, which brings the aircraft's x back to about
			// 0. The offset to the airport still reflects the 15 km move, to within 1 unit.
			Assert.Equal(0f, TGAircraft.aircraftTransform.position.x, 1);
			Assert.True(Vector3.Distance(toDestination - new Vector3(15000f, 0f, 0f), TGGameManager.toAirport - TGAircraft.aircraftTransform.position) < 1f);
			Assert.Null(EngineHost.Find("TNCM/TNCM_Runway"));
			Assert.Empty(Object.FindObjectsOfType<RunwayLights>());
			Assert.Equal(0, Count("igreja"));

			// Returning to the start must stream the runway and its lights back in.
			TGAircraft.aircraftTransform.position -= new Vector3(15000f, 0f, 0f);
			EngineHost.RunFrames(10);
			Assert.NotNull(EngineHost.Find("TNCM/TNCM_Runway"));
			Assert.Equal(1, Object.FindObjectsOfType<RunwayLights>().Length);
			AssertNoErrors();
		}
	}
}
