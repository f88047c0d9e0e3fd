/*
 * Checks the in-flight pause menu by driving it with clicks, key presses, window focus and a fake
 * accelerometer. The Click and Key helpers each run one frame after the input, so the next
 * assertion sees its effect. Both tests start from SavedFlightTests.Fly. The phone test changes
 * the static TGBuildConfig.BUILD_PLATFORM and resets it in finally, so later tests do not inherit
 * the phone platform.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>The in-flight part of job 13: pause, resume, quit, the controls panel and calibration, the simulation rate.</summary>
	public class PauseTests : EngineTest
	{
		/// <summary>
		/// Asserts that the click landed, then runs one frame.
		/// </summary>
		static void Click(string path)
		{
			Assert.True(EngineHost.Click(EngineHost.Find(path)), "nothing to click at " + path);
			EngineHost.Frame();
		}

		static void Key(KeyCode key)
		{
			EngineHost.PressKey(key);
			EngineHost.Frame();
		}

		static Vector3 AircraftPosition() { return TGAircraft.aircraftTransform.position; }

		[Fact]
		public void PauseHoldsTheFlightResumeGivesBackTheSimulationRateAndQuitReturnsToTheMenu()
		{
			SavedFlightTests.Fly();
			EngineHost.SetAxis("throttle joystick", -1f);
			EngineHost.RunSeconds(3f);
			GameObject pause = EngineHost.Find("Layout/HUD-Pause");
			TMPro.TMP_Text rate = Find<TMPro.TMP_Text>("Layout/SimulationRate/Text");
			Assert.Equal("1 x", rate.text);
			// Each click steps the rate 1 → 2 → 4, and a click at 4 goes back to 1. Time.timeScale
			// follows the label.
			Click("Layout/SimulationRate");
			Assert.Equal("2 x", rate.text);
			Assert.Equal(2f, Time.timeScale);
			Click("Layout/SimulationRate");
			Assert.Equal("4 x", rate.text);
			Assert.Equal(4f, Time.timeScale);

			Click("Layout/Menu");
			Assert.True(pause.activeSelf);
			// Pausing sets timeScale to 0, and the unchanged position after two seconds shows that
			// physics stopped.
			Assert.Equal(0f, Time.timeScale);
			Vector3 held = AircraftPosition();
			EngineHost.RunSeconds(2f);
			Assert.Equal(held, AircraftPosition());
			Click("HUD-Pause/Resume");
			Assert.False(pause.activeSelf);
			// Resuming gives back the 4x rate set before the pause, not 1x.
			Assert.Equal(4f, Time.timeScale);
			EngineHost.RunFrames(10);
			Assert.NotEqual(held, AircraftPosition());
			Click("Layout/SimulationRate");
			Assert.Equal("1 x", rate.text);
			Assert.Equal(1f, Time.timeScale);

			// Losing focus pauses; Escape resumes once nothing is open over the pause menu.
			EngineHost.SetFocus(false);
			EngineHost.Frame();
			Assert.True(pause.activeSelf);
			Assert.Equal(0f, Time.timeScale);
			EngineHost.SetFocus(true);
			// While the pause menu is open, Escape resumes; pressed again during flight, it
			// reopens the pause menu.
			Key(KeyCode.Escape);
			Assert.False(pause.activeSelf);
			Assert.Equal(1f, Time.timeScale);
			Key(KeyCode.Escape);
			Assert.True(pause.activeSelf);

			Click("HUD-Pause/Quit");
			EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "MenuScene", 1200);
			Assert.Equal("MenuScene", SceneManager.GetActiveScene().name);
			// Quitting to the menu leaves timeScale at 1 even though it was paused at 0.
			Assert.Equal(1f, Time.timeScale);
			AssertNoErrors();
		}

		[Fact]
		public void OnAPhoneThePauseMenuOpensTheControlsKeepsThemAndCalibratesTheTilt()
		{
			// On this platform the pause menu has controls and calibration entries.
			TGBuildConfig.BUILD_PLATFORM = TGPlatformTarget.Android_GooglePlay;
			try
			{
				SavedFlightTests.Fly();
				Click("Layout/Menu");
				Click("HUD-Pause/Controls");
				GameObject panel = EngineHost.Find("HUD-Pause/HUD-Controls");
				Assert.True(panel.activeInHierarchy);
				Assert.Equal(1f, Find<Slider>("Layout/Controls/SliderHorizontal").value);
				// Picking Joystick and setting the sensitivity slider to 0.5 shows "50 %". Escape
				// closes the panel and writes CONTROLS_SET and the sensitivity to PlayerPrefs,
				// while the pause stays open.
				Click("HUD-Controls/Joystick");
				Find<Slider>("Layout/Controls/SliderSensivity").value = 0.5f;
				Assert.Equal("50 %", Find<TMPro.TMP_Text>("Layout/Controls/LabelSensivity").text);
				Assert.Equal(0.5f, TGAircraftFacade.getSensivityJoystick());
				Key(KeyCode.Escape);
				Assert.False(panel.activeInHierarchy);
				Assert.True(EngineHost.Find("Layout/HUD-Pause").activeSelf);
				Assert.Equal(0f, Time.timeScale);
				Assert.Equal(1, PlayerPrefs.GetInt("CONTROLS_SET"));
				Assert.Equal(0.5f, PlayerPrefs.GetFloat("CONTROLS_SENSIVITY_JOYSTICK"));

				// The fake tilt is in place before the resume, so the aircraft flies with it for a
				// second before calibrating.
				EngineHost.SetAcceleration(new Vector3(0.3f, -0.5f, -0.8f));
				Click("HUD-Pause/Resume");
				EngineHost.RunSeconds(1f);
				Click("Layout/Menu");
				Click("HUD-Pause/Calibrate");
				// Calibrate closes the pause menu and restarts time.
				Assert.Equal(1f, Time.timeScale);
				Assert.False(EngineHost.Find("Layout/HUD-Pause").activeSelf);
				// The snapshot is the normalised acceleration; after calibration the same tilt
				// reads as nearly (0, 0, -1).
				Assert.True(Vector3.Distance(new Vector3(0.3f, -0.5f, -0.8f).normalized, CalibrationManager.accelerationSnapshot) < 0.01f);
				Assert.True(CalibrationManager.FixedAcceleration().z < -0.99f);
				Assert.Equal("Calibration OK.", Find<TMPro.TMP_Text>("Layout/Tip/Label").text);
				AssertNoErrors();
			}
			finally { TGBuildConfig.BUILD_PLATFORM = default(TGPlatformTarget); }
		}
	}
}
