/*
 * Flies a chosen aircraft from TNCM runway 10 and checks that its moving parts, lights and sounds
 * track what it is doing. Fly writes the mission into PlayerPrefs before Launch and then waits for
 * GameScene, so TGAircraft.aircraft and its creator's lists can only be read after it returns.
 * Turn steps the engine for a span of simulated time and measures how far a part rotated. The
 * tests compare those angles before and after throttle and gear changes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
	/// <summary>Job 28: the look and sound of the aircraft, following a take-off.</summary>
	public class AircraftLookTests : EngineTest
	{
		/// <summary>
		/// Quaternion.Angle gives the shortest angle, 0 to 180 degrees. A part that turns a whole
		/// number of times reads 0, and one that turns more than half a turn reads as the rest of
		/// the turn.
		/// </summary>
		static float Turn(Transform part, float seconds)
		{
			Quaternion before = part.localRotation;
			EngineHost.RunSeconds(seconds);
			return Quaternion.Angle(before, part.localRotation);
		}

		/// <summary>The player picks a mission out of Saint Martin with this aircraft and flies it.</summary>
		static void Fly(string prefab)
		{
			// These keys are read when the game loads, so they must be set before Launch and
			// LoadScene.
			PlayerPrefs.SetInt("LOAD_TUTORIAL", 69);
			PlayerPrefs.SetString("SELECTED_MISSION_CITY", "Saint Martin");
			PlayerPrefs.SetString("SELECTED_MISSION_FROM_ICAO", "TNCM");
			PlayerPrefs.SetString("SELECTED_MISSION_FROM_RUNWAY_NUMBER", "10");
			PlayerPrefs.SetString("SELECTED_MISSION_TO_ICAO", "TFFG");
			PlayerPrefs.SetString("SELECTED_MISSION_TO_RUNWAY_NUMBER", "12");
			PlayerPrefs.SetString("SELECTED_MISSION_AIRCRAFT_PREFAB", prefab);
			Launch();
			BrilaNia.LoadScene("GameScene");
			EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "GameScene", 1200);
			EngineHost.RunSeconds(2f);
		}

		[Fact]
		public void LookAndSoundFollowATakeOff()
		{
			Fly("Aircraft/learjet_45");
			TGAircraftCreator creator = TGAircraft.aircraft.aircraftCreator;
			Transform fan = creator.lstTurbinesVetor[0].transform;
			Transform tyre = creator.lstRotatingWheelsVetor[1].transform;
			AudioSource wind = creator.soundWindSounds.GetComponent<AudioSource>();
			Transform strobe = creator.lstLightsVetor[(int)TGAircraftFacade.Lights.Strobe].transform;
			EngineHost.RunSeconds(6f);
			Assert.Equal(0f, wind.volume);
			bool blinked = false, dark = false;
			// A strobe counts as blinked only after it shows a nonzero scale, and as dark only
			// when a zero scale follows that. This way the 90 frames must show on and then off, in
			// that order.
			for (int i = 0; i < 90; i++)
			{
				EngineHost.RunFrames(1);
				blinked |= strobe.localScale != Vector3.zero;
				dark |= blinked && strobe.localScale == Vector3.zero;
			}
			Assert.True(blinked && dark);
			float idle = Turn(fan, 0.1f);

			// -1 is the full-throttle end of this axis; BootTests also rolls the aircraft forward
			// with -1.
			EngineHost.SetAxis("throttle joystick", -1f);
			EngineHost.RunSeconds(8f);
			Assert.True(Turn(fan, 0.1f) > idle);
			Assert.True(Turn(tyre, 0.1f) > 0f);
			Assert.True(wind.volume > 0f);
			Assert.True(EngineHost.RunUntil(() => TGAircraftFacade.altimeterAltitude > 150f, 3600));
			Assert.True(Object.FindObjectOfType<ParticleSystem>() != null);
			// The Gear button is held for a single frame, a single press, and then the aircraft
			// gets 25 s for the wheels to stop turning.
			EngineHost.SetButton("Gear", true);
			EngineHost.RunFrames(1);
			EngineHost.SetButton("Gear", false);
			EngineHost.RunSeconds(25f);
			Assert.Equal(0f, Turn(tyre, 1f));

			AudioSource callout = TGAircraft.aircraft.GetComponent<TGPlaneSoundControl>().altitude100;
			Assert.False(callout.isPlaying);
			// Gear is pressed again before the descent, and throttle 1 with elevator -0.2 brings
			// the aircraft down until the 100 ft callout starts.
			EngineHost.SetButton("Gear", true);
			EngineHost.RunFrames(1);
			EngineHost.SetButton("Gear", false);
			EngineHost.SetAxis("throttle joystick", 1f);
			EngineHost.SetAxis("elevator", -0.2f);
			Assert.True(EngineHost.RunUntil(() => callout.isPlaying, 3600));
			Assert.True(TGAircraftFacade.altimeterAltitude <= 101f);

			AssertNoErrors();
		}

		[Fact]
		public void ALightAircraftsPropellerTurnsWithItsRpm()
		{
			Fly("Aircraft/cessna_172");
			TGHidroProp prop = Object.FindObjectOfType<TGHidroProp>();
			float angle = 0f;
			// Each try is one 1/60 s step, and the loop ends at the first step that shows any
			// turn. It makes at most three tries.
			for (int i = 0; i < 3 && angle == 0f; i++)
				angle = Turn(prop.transform, 1f / 60f);
			// 2400 rpm is 40 turns a second: 288 degrees a 0.02 s step, seen as 72 degrees back.
			Assert.InRange(angle, 71f, 73f);
			AssertNoErrors();
		}
	}
}
