/*
 * Drives the first launch's flight the way a player does, through named HUD paths, input axes and
 * virtual buttons, and checks the aircraft, tutorial and HUD state that results. Every test starts
 * from Board, which launches, lets the intro run, taps it away and returns the aircraft from
 * TGAircraft's static field. Between inputs the tests advance time by counts of frames or seconds,
 * so each check depends on how long the input before it was held. Changing one count can move a
 * state out of the window a later assertion expects.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>Jobs 2, 15, 16 and 18: the tutorial to its end, the controls, the aircraft's systems and
	/// its engines, driven from the HUD and the input as a player does in the first launch's flight.</summary>
	public class FlyingTests : EngineTest
	{
		/// <summary>
		/// Press and Click fail the test, naming the path, when the host reports nothing there.
		/// Release ignores the result, so a release with no target passes silently.
		/// </summary>
		static void Press(string path) { Assert.True(EngineHost.Press(EngineHost.Find(path), true), "nothing to press at " + path); }
		static void Release(string path) { EngineHost.Press(EngineHost.Find(path), false); }
		static void Click(string path) { Assert.True(EngineHost.Click(EngineHost.Find(path)), "nothing to click at " + path); }

		/// <summary>
		/// The value goes to the slider as given, so a negative value such as -0.2 on the throttle
		/// slider is how the tests reach reverse thrust.
		/// </summary>
		static void Slide(string path, float value) { Assert.True(EngineHost.Slide(EngineHost.Find(path), value), "no slider at " + path); }

		/// <summary>
		/// Holds a virtual button down for exactly one frame and then lets it go, so the game sees
		/// a single press; the next frame a test runs sees the button up.
		/// </summary>
		static void Button(string name)
		{
			EngineHost.SetButton(name, true);
			EngineHost.Frame();
			EngineHost.SetButton(name, false);
		}

		/// <summary>The first launch's flight, its intro cut short by a tap outside the HUD's controls.</summary>
		static TGAircraft Board()
		{
			// Two hundred frames let the intro play before the tap, and the two frames between
			// press and release keep the press and the release in different frames.
			Launch();
			EngineHost.RunFrames(200);
			Press("Layout/ClickArea");
			EngineHost.RunFrames(2);
			Release("Layout/ClickArea");
			return TGAircraft.aircraft;
		}

		static void TakeOff()
		{
			// A throttle-joystick axis of -1 held for 900 frames builds take-off speed. The axis
			// is then centred so the elevator input that follows acts alone.
			EngineHost.SetAxis("throttle joystick", -1f);
			EngineHost.RunFrames(900);
			EngineHost.SetAxis("throttle joystick", 0f);
			EngineHost.SetAxis("elevator", 0.3f);
			EngineHost.RunFrames(200);
			EngineHost.SetAxis("elevator", 0f);
			// The climb must pass 20 of altimeter altitude after 200 frames at 0.3 elevator. The
			// message carries altitude and IAS, so a failed take-off shows whether speed or pitch
			// fell short.
			Assert.True(TGAircraftFacade.altimeterAltitude > 20f, "altitude " + TGAircraftFacade.altimeterAltitude + " IAS " + TGAircraftFacade.IAS);
		}

		/// <summary>
		/// Euler y runs from 0 to 360, so callers compare headings with Mathf.DeltaAngle: from 350
		/// to 10 it gives 20 rather than -340.
		/// </summary>
		static float Heading() { return TGAircraft.aircraftTransform.eulerAngles.y; }

		[Fact]
		public void TheTutorialStepsThroughItsPanelsToTheEnd()
		{
			Board();
			// The tutorial's panels as configured, indexed by step; the indices are not the order
			// in which the panels appear, since step 6 shows before step 4 below.
			GameObject[] steps = Object.FindObjectOfType<TutorialConfigSet>().TutorialObjs;
			Assert.True(steps[0].activeSelf);
			EngineHost.SetAxis("throttle joystick", -1f);
			EngineHost.RunFrames(400);
			Assert.True(steps[1].activeSelf);
			Click("Layout/Tabs/Engines");
			EngineHost.RunFrames(400);
			// activeInHierarchy also needs every parent active, so this checks that the panel
			// really shows inside the Engines tab just opened, not only that it is switched on.
			Assert.True(steps[2].activeInHierarchy);
			Transform arrow = steps[2].transform.Find("Arrow");
			Vector3 from = arrow.position;
			EngineHost.RunFrames(20);
			// Twenty frames apart the arrow must be somewhere else, which shows it is animated.
			Assert.NotEqual(from, arrow.position);
			EngineHost.RunFrames(400);
			// By now 820 frames have passed on step 2. The gear button and a nose-down elevator of
			// -0.2 for 600 frames move the tutorial to step 6 and leave step 3 off.
			Button("Gear");
			EngineHost.SetAxis("elevator", -0.2f);
			EngineHost.RunFrames(600);
			EngineHost.SetAxis("elevator", 0f);
			Assert.True(steps[6].activeSelf);
			Assert.False(steps[3].activeSelf);
			EngineHost.SetAxis("aileron", 0.5f);
			EngineHost.SetAxis("elevator", 0.5f);
			EngineHost.RunFrames(400);
			EngineHost.SetAxis("aileron", 0f);
			EngineHost.SetAxis("elevator", 0f);
			Assert.True(steps[4].activeSelf);
			// Escape pauses the game, checked as a time scale of 0, and the Menu button is what
			// moves the tutorial on to step 5.
			EngineHost.PressKey(KeyCode.Escape);
			EngineHost.RunFrames(30);
			Assert.Equal(0f, Time.timeScale);
			Click("Layout/Menu");
			EngineHost.RunFrames(400);
			Assert.True(steps[5].activeSelf);
			// After 700 more frames the mission status reads completed, and the selected mission's
			// aircraft and origin keys are gone from PlayerPrefs.
			EngineHost.RunFrames(700);
			Assert.Equal("MISSION COMPLETED", Find<TMPro.TMP_Text>("Layout/Controls/MissionStatus/Title").text);
			Assert.False(PlayerPrefs.HasKey("SELECTED_MISSION_AIRCRAFT_PREFAB"));
			Assert.False(PlayerPrefs.HasKey("SELECTED_MISSION_FROM_ICAO"));
			AssertNoErrors();
		}

		[Fact]
		public void TheTutorialsPauseStepTurnsItsArrowFromWhereItLiesAndMovesOnAfterTenSecondsWithoutAPause()
		{
			Board();
			GameObject[] steps = Object.FindObjectOfType<TutorialConfigSet>().TutorialObjs;
			EngineHost.SetAxis("throttle joystick", -1f);
			EngineHost.RunFrames(400);
			Click("Layout/Tabs/Engines");
			// 820 frames is the 400 + 20 + 400 that the first test spends on step 2, so this test
			// reaches the same points of the tutorial.
			EngineHost.RunFrames(820);
			Button("Gear");
			EngineHost.SetAxis("elevator", -0.2f);
			EngineHost.RunFrames(600);
			EngineHost.SetAxis("aileron", 0.5f);
			EngineHost.SetAxis("elevator", 0.5f);
			EngineHost.RunFrames(400);
			EngineHost.SetAxis("aileron", 0f);
			EngineHost.SetAxis("elevator", 0f);
			Assert.True(steps[4].activeSelf);
			Transform arrow = steps[4].transform.Find("Arrow");
			// Three samples half a second apart must all fall between 89 and 111 degrees, so the
			// arrow keeps turning within that band.
			for (int i = 0; i < 3; i++)
			{
				EngineHost.RunSeconds(0.5f);
				Assert.InRange(arrow.eulerAngles.z, 89f, 111f);
			}
			// Ten seconds without a pause are enough for the step to move on to step 5 by itself.
			EngineHost.RunSeconds(10f);
			Assert.True(steps[5].activeSelf);
			AssertNoErrors();
		}

		[Fact]
		public void PitchBankAndRudderFromTheStickAndPedalsTurnAndClimbTheAircraft()
		{
			TGAircraft aircraft = Board();
			// One press of Throttle Max sets both the HUD slider and the facade throttle to 1
			// within the single frame that Button runs.
			Button("Throttle Max");
			Assert.Equal(1f, Find<Slider>("Layout/Throttle").value);
			Assert.Equal(1f, TGAircraftFacade.throttle);
			EngineHost.RunFrames(900);
			float altitude = TGAircraftFacade.altimeterAltitude;
			EngineHost.SetAxis("elevator", 0.5f);
			EngineHost.RunFrames(240);
			EngineHost.SetAxis("elevator", 0f);
			// 240 frames at half elevator must gain more than 30 over the altitude reached after
			// the 900-frame run-up.
			Assert.True(TGAircraftFacade.altimeterAltitude > altitude + 30f);

			float heading = Heading();
			EngineHost.SetAxis("aileron", 1f);
			EngineHost.RunFrames(240);
			EngineHost.SetAxis("aileron", 0f);
			EngineHost.RunFrames(900);
			// A DeltaAngle above 5 means full right aileron turned the heading the positive way
			// around y. The 900 frames after the stick is centred let the bank carry the turn, and
			// the message reports heading, bank and pitch.
			Assert.True(Mathf.DeltaAngle(heading, Heading()) > 5f, "heading " + heading + " -> " + Heading() + " bank " + TGAircraft.aircraftTransform.eulerAngles.z + " pitch " + TGAircraft.aircraftTransform.eulerAngles.x);
			// The first left aileron must have left its rest rotation, which shows that the input
			// reaches the control surfaces.
			Assert.True(Object.FindObjectOfType<AirplaneController>().aileronsLeft[0].transform.localEulerAngles != Vector3.zero);

			EngineHost.SetAxis("rudder", 1f);
			EngineHost.RunFrames(30);
			Assert.True(TGAircraftFacade.getRudderInput() > 0.9f);
			// Full rudder must give a positive yaw rate on the rigidbody within 30 frames.
			Assert.True(aircraft.myBody.angularVelocity.y > 0f);
			EngineHost.SetAxis("rudder", 0f);
			EngineHost.RunFrames(2);
			// With the axis back at 0, the rudder input is 0 within two frames, unlike the HUD
			// pedal below.
			Assert.Equal(0f, TGAircraftFacade.getRudderInput());

			Press("Layout/Rudder/Right");
			EngineHost.RunSeconds(1.5f);
			Release("Layout/Rudder/Right");
			float pressed = TGAircraftFacade.getRudderInput();
			Assert.True(pressed > 0.5f);
			EngineHost.RunFrames(3);
			// Three frames after release the pedal's input lies between 0.1 and its held value,
			// and 60 frames later it is 0, so the HUD pedal returns to centre over time rather
			// than at once.
			Assert.InRange(TGAircraftFacade.getRudderInput(), 0.1f, pressed);
			EngineHost.RunFrames(60);
			Assert.Equal(0f, TGAircraftFacade.getRudderInput());

			Press("Layout/Trim/Up");
			EngineHost.RunSeconds(1f);
			Release("Layout/Trim/Up");
			// Holding Trim Up for one second must raise the HUD elevator trim past 0.2.
			Assert.True(aircraft.airplaneController.hudElevatorTrim > 0.2f);
			AssertNoErrors();
		}

		[Fact]
		public void TheOnScreenStickFliesTheAircraftWhenTheControlsSayStick()
		{
			// Set before Board, so the launch reads controls set 1 and shows the on-screen stick.
			PlayerPrefs.SetInt("CONTROLS_SET", 1);
			Board();
			GameObject stick = EngineHost.Find("Layout/Joystick");
			Assert.True(stick.activeInHierarchy);
			Button("Throttle Max");
			EngineHost.RunFrames(900);
			float altitude = TGAircraftFacade.altimeterAltitude;
			EngineHost.Press(stick, true);
			// The drag offset is held for 240 frames. Once the stick is released, its inputY must
			// be back at 0 and the climb must have gained more than 30.
			EngineHost.Drag(stick, new Vector2(300f, 230f));
			EngineHost.RunFrames(240);
			EngineHost.Press(stick, false);
			Assert.Equal(0f, stick.GetComponent<HUDJoystick>().inputY);
			Assert.True(TGAircraftFacade.altimeterAltitude > altitude + 30f);
			AssertNoErrors();
		}

		[Fact]
		public void GearFlapsSpoilerAndBrakesFromTheHudChangeTheAircraft()
		{
			TGAircraft aircraft = Board();
			EngineHost.SetAxis("throttle joystick", -1f);
			EngineHost.RunFrames(300);
			EngineHost.SetAxis("throttle joystick", 0f);
			// After 300 frames of forward roll, a throttle-slider value of -0.2 gives a negative
			// throttle and, 2.5 seconds later, negative engine power.
			Slide("Layout/Throttle", -0.2f);
			EngineHost.RunSeconds(2.5f);
			Assert.True(TGAircraftFacade.throttle < 0f);
			Assert.True(aircraft.EnginePower < 0f);
			EngineHost.RunSeconds(0.3f);
			Button("Throttle Max");
			EngineHost.RunFrames(3);
			// Three frames after Throttle Max the power must be back at zero or above.
			Assert.True(aircraft.EnginePower >= 0f);
			EngineHost.RunSeconds(0.3f);
			Button("Throttle Min");
			Click("Layout/Buttons/Brakes");
			// Speed is checked right after the brakes go on, which proves the aircraft was still
			// rolling faster than 15 before the 40-second stop.
			Assert.True(aircraft.speed > 15f);
			EngineHost.RunSeconds(40f);
			Assert.Equal(0f, aircraft.speed);
			Click("Layout/Buttons/Brakes");
			EngineHost.RunFrames(5);
			// Drag with the brakes released and the flaps up is the baseline for the flap check.
			float clean = aircraft.myBody.drag;
			// A value of 0.34 on the flap slider gives 15 degrees, shown both on the label and by
			// the flap manager.
			Slide("Layout/Flaps", 0.34f);
			EngineHost.RunFrames(120);
			Assert.Equal("15", Find<TMPro.TMP_Text>("Layout/Flaps/Angle").text);
			Assert.Equal(15f, aircraft.flapManager.getFlapAngle());
			Assert.True(aircraft.myBody.drag > clean);
			// The flaps stay at 15 through the take-off.
			TakeOff();

			// This is the drag with the gear down after the climb. Raising the gear must cut it by
			// more than 0.01 and turn the cockpit lever by more than 80 degrees within 600 frames.
			float gearDownDrag = aircraft.myBody.drag;
			Transform lever = EngineHost.Find("Cockpit/LeverGear").transform;
			Quaternion leverDown = lever.localRotation;
			Slide("Layout/Gear", 1f);
			EngineHost.RunFrames(600);
			Assert.Equal(GearManager.GEAR_UP, aircraft.gearManager.GEAR_STATE);
			Assert.False(aircraft.mainWheels.gameObject.activeSelf);
			Assert.True(gearDownDrag - aircraft.myBody.drag > 0.01f);
			Assert.True(Quaternion.Angle(leverDown, lever.localRotation) > 80f);

			// The spoilers must raise drag within 60 frames; they are retracted again before the
			// gear goes down.
			float spoilerOff = aircraft.myBody.drag;
			Slide("Layout/Spoiler", 1f);
			EngineHost.RunFrames(60);
			Assert.True(aircraft.spoilersOn);
			Assert.True(aircraft.myBody.drag > spoilerOff);
			Slide("Layout/Spoiler", 0f);

			Slide("Layout/Gear", 0f);
			EngineHost.RunFrames(600);
			Assert.Equal(GearManager.GEAR_DOWN, aircraft.gearManager.GEAR_STATE);
			Assert.True(aircraft.mainWheels.gameObject.activeSelf);
			// Lowering the gear brings the lever back within 1 degree of its starting rotation.
			Assert.True(Quaternion.Angle(leverDown, lever.localRotation) < 1f);

			Light night = Object.FindObjectOfType<NightLight>().light;
			// Setting the sky's hour to 23 makes it night, and 120 frames later the night light
			// must be on.
			TOD_Sky.Instance.Cycle.Hour = 23f;
			EngineHost.RunFrames(120);
			Assert.True(night.enabled);
			AssertNoErrors();
		}

		[Fact]
		public void HoldingStartWithTheSwitchOnStartsTheEngine()
		{
			TGAircraft aircraft = Board();
			Click("Layout/Tabs/Engines");
			EngineHost.RunFrames(60);
			string engine = "Layout/Tabs/Engines/Drawer/Starter/Engine0/";
			// The first click turns the switch off. Ten seconds later the engine is off and its
			// gauge reads 0, and two seconds on Start do not bring it back.
			Click(engine + "Switch");
			EngineHost.RunSeconds(10f);
			Assert.False(aircraft.engineManager.engines[0].isOn);
			Assert.Equal("0", Find<TMPro.TMP_Text>(engine + "Value").text);
			Press(engine + "Start");
			EngineHost.RunSeconds(2f);
			Release(engine + "Start");
			Assert.False(aircraft.engineManager.engines[0].isOn);

			// With the engine off, full throttle for five seconds gives no power and leaves the
			// aircraft below 1 of speed.
			EngineHost.SetAxis("throttle joystick", -1f);
			EngineHost.RunSeconds(5f);
			Assert.Equal(0f, aircraft.EnginePower);
			Assert.True(aircraft.speed < 1f);

			Click(engine + "Switch");
			Press(engine + "Start");
			EngineHost.RunSeconds(1.5f);
			// The gauge text is parsed as an integer and must reach at least 70 while Start is
			// still held, by which time the engine reports on.
			Assert.True(int.Parse(Find<TMPro.TMP_Text>(engine + "Value").text) >= 70);
			Assert.True(aircraft.engineManager.engines[0].isOn);
			Release(engine + "Start");
			EngineHost.RunSeconds(10f);
			// The throttle axis has been left at -1 since the earlier check, so ten seconds after
			// releasing Start the engine must be giving power and the aircraft must be past 5 of
			// speed.
			Assert.True(aircraft.EnginePower > 0f);
			Assert.True(aircraft.speed > 5f);
			AssertNoErrors();
		}

		[Fact]
		public void AFuelTransferStopsWhenTheTankItEmptiesIsLow()
		{
			Board();
			Click("Layout/Tabs/Engines");
			EngineHost.RunFrames(60);
			string fuel = "Layout/Tabs/Engines/Drawer/Fuel/";
			// Eight seconds of Dump come before any transfer. The widths of the Left and Right
			// bars below are then read as the two tanks' levels.
			Press(fuel + "Dump");
			EngineHost.RunSeconds(8f);
			Release(fuel + "Dump");
			Click(fuel + "SwitchLeft");
			Press(fuel + "Transfer");
			EngineHost.RunSeconds(5f);
			Release(fuel + "Transfer");
			// Within three decimals, the right bar stops at a width of 2 while the left is over
			// 30, so the transfer emptied the right side down to that mark and stopped there.
			Assert.Equal(2f, Find<RectTransform>(fuel + "Right").sizeDelta.x, 3);
			Assert.True(Find<RectTransform>(fuel + "Left").sizeDelta.x > 30f);
			Click(fuel + "SwitchRight");
			// Two clicks on SwitchRight set up the transfer the other way, after which the left
			// bar ends at width 2.
			Click(fuel + "SwitchRight");
			Press(fuel + "Transfer");
			EngineHost.RunSeconds(5f);
			Release(fuel + "Transfer");
			Assert.Equal(2f, Find<RectTransform>(fuel + "Left").sizeDelta.x, 3);
			AssertNoErrors();
		}
	}
}
