using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
	public class HelicopterTests : EngineTest
	{
		[Fact]
		public void TheHelicopterLiftsOffHoversMovesForwardAndLands()
		{
			PlayerPrefs.SetInt("LOAD_TUTORIAL", 69);
			PlayerPrefs.SetString("SELECTED_MISSION_CITY", "Saint Martin");
			PlayerPrefs.SetString("SELECTED_MISSION_FROM_ICAO", "TNCM");
			PlayerPrefs.SetString("SELECTED_MISSION_FROM_RUNWAY_NUMBER", "10");
			PlayerPrefs.SetString("SELECTED_MISSION_TO_ICAO", "TFFG");
			PlayerPrefs.SetString("SELECTED_MISSION_TO_RUNWAY_NUMBER", "12");
			PlayerPrefs.SetString("SELECTED_MISSION_AIRCRAFT_PREFAB", "Aircraft/helicopter_utility");
			Launch();
			BrilaNia.LoadScene("GameScene");
			EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "GameScene", 1200);
			EngineHost.RunSeconds(5f);
			Transform heli = TGAircraft.aircraftTransform;
			ChopperController chopper = heli.GetComponent<ChopperController>();
			Assert.True(chopper.engineRunning);
			Assert.Equal(0f, TGAircraftFacade.MAX_POWER_REVERSE);
			Assert.Equal(350, TGAircraftFacade.autoPilotMinMaxSpeed[1]);
			float ground = heli.position.y;

			EngineHost.SetAxis("throttle joystick", -1f);
			EngineHost.RunSeconds(4f);
			Assert.True(heli.position.y < ground + 0.5f);
			Assert.True(EngineHost.RunUntil(() => heli.position.y > ground + 20f, 1200));
			Assert.True(Vector3.Angle(heli.up, Vector3.up) < 1f);

			Vector3 liftOff = heli.position;
			EngineHost.SetAxis("throttle joystick", 0.019f);
			EngineHost.RunSeconds(8f);
			float hover = heli.position.y;
			EngineHost.RunSeconds(5f);
			Assert.InRange(heli.position.y - hover, -2f, 2f);
			Assert.True(new Vector2(heli.position.x - liftOff.x, heli.position.z - liftOff.z).magnitude < 1f);

			Vector3 ahead = heli.forward, from = heli.position;
			EngineHost.SetAxis("elevator", 0.2f);
			EngineHost.RunSeconds(0.5f);
			EngineHost.SetAxis("elevator", 0f);
			EngineHost.SetAxis("throttle joystick", -0.2f);
			EngineHost.RunSeconds(6f);
			Assert.True(Vector3.Dot(heli.position - from, new Vector3(ahead.x, 0f, ahead.z).normalized) > 30f);

			EngineHost.SetAxis("elevator", -0.2f);
			EngineHost.RunSeconds(0.5f);
			EngineHost.SetAxis("elevator", 0f);
			EngineHost.SetAxis("throttle joystick", 0.6f);
			Assert.True(EngineHost.RunUntil(() => chopper.isLanded, 2400));
			Assert.InRange(heli.position.y, ground - 0.5f, ground + 1.5f);
			AssertNoErrors();
		}
	}
}
