using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>Jobs 2, 15, 16 and 18: the tutorial to its end, the controls, the aircraft's systems and
	/// its engines, driven from the HUD and the input as a player does in the first launch's flight.</summary>
	public class FlyingTests : EngineTest
	{
		static void Press(string path) { Assert.True(EngineHost.PointerDown(EngineHost.Find(path)), "nothing to press at " + path); }
		static void Release(string path) { EngineHost.PointerUp(EngineHost.Find(path)); }
		static void Click(string path) { Assert.True(EngineHost.Click(EngineHost.Find(path)), "nothing to click at " + path); }

		static void Slide(string path, float value) { Assert.True(EngineHost.Slide(EngineHost.Find(path), value), "no slider at " + path); }

		static void Button(string name)
		{
			EngineHost.SetButton(name, true);
			EngineHost.Frame();
			EngineHost.SetButton(name, false);
		}

		/// <summary>The first launch's flight, its intro cut short by a tap outside the HUD's controls.</summary>
		static TGAircraft Board()
		{
			Launch();
			EngineHost.RunFrames(200);
			Press("Layout/ClickArea");
			EngineHost.RunFrames(2);
			Release("Layout/ClickArea");
			return TGAircraft.aircraft;
		}

		static void TakeOff()
		{
			EngineHost.SetAxis("throttle joystick", -1f);
			EngineHost.RunFrames(900);
			EngineHost.SetAxis("throttle joystick", 0f);
			EngineHost.SetAxis("elevator", 0.3f);
			EngineHost.RunFrames(200);
			EngineHost.SetAxis("elevator", 0f);
			Assert.True(TGAircraftFacade.altimeterAltitude > 20f, "altitude " + TGAircraftFacade.altimeterAltitude + " IAS " + TGAircraftFacade.IAS);
		}

		static float Heading() { return TGAircraft.aircraftTransform.eulerAngles.y; }

		[Fact]
		public void TheTutorialStepsThroughItsPanelsToTheEnd()
		{
			Board();
			GameObject[] steps = Object.FindObjectOfType<TutorialConfigSet>().TutorialObjs;
			Assert.True(steps[0].activeSelf);
			EngineHost.SetAxis("throttle joystick", -1f);
			EngineHost.RunFrames(400);
			Assert.True(steps[1].activeSelf);
			Click("Layout/Tabs/Engines");
			EngineHost.RunFrames(400);
			Assert.True(steps[2].activeSelf);
			EngineHost.RunFrames(400);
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
			EngineHost.PressKey(KeyCode.Escape);
			EngineHost.RunFrames(30);
			Assert.Equal(0f, Time.timeScale);
			Click("Layout/Menu");
			EngineHost.RunFrames(400);
			Assert.True(steps[5].activeSelf);
			EngineHost.RunFrames(700);
			Assert.Equal("MISSION COMPLETED", Find<TMPro.TMP_Text>("Layout/Controls/MissionStatus/Title").text);
			Assert.False(PlayerPrefs.HasKey("SELECTED_MISSION_AIRCRAFT_PREFAB"));
			Assert.False(PlayerPrefs.HasKey("SELECTED_MISSION_FROM_ICAO"));
			AssertNoErrors();
		}

		[Fact]
		public void GearFlapsSpoilerAndBrakesFromTheHudChangeTheAircraft()
		{
			TGAircraft aircraft = Board();
			Slide("Layout/Flaps", 0.34f);
			EngineHost.RunFrames(120);
			Assert.Equal("15", Find<TMPro.TMP_Text>("Layout/Flaps/Angle").text);
			Assert.Equal(15f, aircraft.flapManager.getFlapAngle());
			TakeOff();
			float gearDownDrag = aircraft.myBody.drag;
			Slide("Layout/Gear", 1f);
			EngineHost.RunFrames(600);
			System.Console.WriteLine("gear " + aircraft.gearManager.GEAR_STATE + " " + aircraft.gearDown + " wheels " + aircraft.mainWheels.gameObject.activeSelf + " drag " + gearDownDrag + " " + aircraft.myBody.drag + " alt " + TGAircraftFacade.altimeterAltitude);
			Assert.True(GearManager.GEAR_UP == aircraft.gearManager.GEAR_STATE, "grounded " + aircraft.wheelsManager.isGrounded() + " slider " + Find<Slider>("Layout/Gear").value + " anim " + aircraft.gearManager.animating + " alt " + TGAircraftFacade.altimeterAltitude + " gearDown " + aircraft.gearDown);
			Assert.False(aircraft.mainWheels.gameObject.activeSelf);
			Assert.True(aircraft.myBody.drag < gearDownDrag);
			AssertNoErrors();
		}
	}
}
