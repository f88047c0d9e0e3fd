/*
 * Flies the start-the-engine lesson from the menu and follows which of FSStartEngineTutorial's
 * step objects is shown as the player uses the HUD. Step names the shown step; it returns an empty
 * string while none is shown and "done" once the tutorial component no longer exists. The tests
 * compare Step after each click or press. FlyTheLesson sets FSMISSION_STATE6 before opening the
 * menu, then picks Lesson7 and presses Fly, waiting up to 600 frames for GameScene.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
	/// <summary>The start-the-engine lesson (job 26, FSStartEngineTutorial): its steps shown one at a time as the
	/// player opens the engines' tab, starts the engine, opens the control tab and moves the rudder, then the take-off.</summary>
	public class FlightSchoolStartEngineTests : EngineTest
	{
		/// <summary>
		/// Both helpers fail the test with the path when nothing there could be clicked or pressed,
		/// rather than failing later on a null.
		/// </summary>
		static void Click(string path) { Assert.True(EngineHost.Click(EngineHost.Find(path)), "nothing to click at " + path); }
		static void Press(string path, bool down) { Assert.True(EngineHost.Press(EngineHost.Find(path), down), "nothing to press at " + path); }

		static string Step()
		{
			FSStartEngineTutorial steps = Object.FindObjectOfType<FSStartEngineTutorial>();
			if (steps == null) return "done";
			// Takes the first active object in Sequences, so the name of only one shown step is
			// reported.
			GameObject shown = System.Array.Find(steps.Sequences, step => step.activeSelf);
			return shown == null ? "" : shown.name;
		}

		/// <summary>The taxi lesson done, the start-the-engine lesson picked in the school and flown.</summary>
		static void FlyTheLesson()
		{
			PlayerPrefs.SetInt("FSMISSION_STATE6", 1);
			OpenMenu();
			Click("Canvas/FlightSchool");
			EngineHost.RunFrames(30);
			Click("Content/Lesson7");
			EngineHost.RunFrames(5);
			Click("FSCanvas(Clone)/Fly");
			EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "GameScene", 600);
		}

		[Fact]
		public void TheLessonStepsThroughStartingTheEngineAndIsDoneAfterTheTakeOff()
		{
			FlyTheLesson();
			// Eleven seconds in, the engine is still off and the first step, EnginesTab, is
			// showing.
			EngineHost.RunSeconds(11f);
			TGTurbineManager engine = TGAircraft.aircraft.engineManager.engines[0];
			Assert.False(engine.isOn);
			Assert.Equal("EnginesTab", Step());

			string slot = "Layout/Tabs/Engines/Drawer/Starter/Engine0/";
			Click("Layout/Tabs/Engines");
			EngineHost.RunFrames(1);
			Assert.Equal("Switch", Step());
			Click(slot + "Switch");
			EngineHost.RunFrames(1);
			Assert.Equal("Start", Step());
			// The start button is held down for 2 seconds, after which the engine must be on and
			// the step moves to ControlTab.
			Press(slot + "Start", true);
			EngineHost.RunSeconds(2f);
			Press(slot + "Start", false);
			Assert.True(engine.isOn);
			Assert.Equal("ControlTab", Step());
			Assert.Equal("Engine on, now taxi the airplane and take off.", Find<TMP_Text>("FSTip/Label").text);
			Click("Layout/Tabs/Control");
			EngineHost.RunFrames(60);
			Assert.Equal("Rudder", Step());
			Press("Layout/Rudder/Right", true);
			EngineHost.RunFrames(10);
			Press("Layout/Rudder/Right", false);
			EngineHost.RunFrames(1);
			Assert.Equal("done", Step());

			// With the steps done, the throttle is set. The test waits up to 1800 frames for the
			// first objective, then up to 3600 for the status panel, by which time the altitude
			// must exceed 50.
			EngineHost.SetAxis("throttle joystick", -1f);
			Assert.True(EngineHost.RunUntil(() => TGAircraftFacade.fsM.CountOfObjectives == 1, 1800));
			Assert.Equal("Taxi complete, now take off.", Find<TMP_Text>("FSTip/Label").text);
			Assert.True(EngineHost.RunUntil(() => EngineHost.Find("MissionStatus").activeInHierarchy, 3600));
			Assert.True(TGAircraftFacade.altimeterAltitude > 50f);
			Assert.Equal("MISSION COMPLETED", Find<TMP_Text>("MissionStatus/Title").text);
			Assert.Equal(1, PlayerPrefs.GetInt("FSMISSION_DONE_UNLOCK_NEXT_MISSION"));
			AssertNoErrors();
		}

		[Fact]
		public void TheFirstStepStaysHiddenWhenTheEnginesTabIsOpenedBeforeItShows()
		{
			FlyTheLesson();
			// After one second no step is shown yet. Opening the engines tab this early means the
			// lesson later shows Switch rather than EnginesTab.
			EngineHost.RunSeconds(1f);
			Assert.Equal("", Step());
			Click("Layout/Tabs/Engines");
			EngineHost.RunSeconds(11f);
			Assert.Equal("Switch", Step());
			AssertNoErrors();
		}
	}
}
