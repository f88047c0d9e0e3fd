/*
 * Flies the first launch's aircraft through a full-throttle take-off and an autopilot climbing
 * turn, then compares each HUD and instrument readout with the facade's values. A run lambda
 * advances one frame at a time and records the largest frame-to-frame jump of the angle-of-attack
 * needle over the whole flight. Number and Signed turn instrument text and euler angles into
 * numbers that can be compared.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>Job 19: the instruments on the HUD read back from a take-off and a climbing turn.</summary>
	public class InstrumentsTests : EngineTest
	{
		static int Number(string text)
		{
			// Takes the first integer in the text, with its minus sign: "-12 ft" gives -12, and
			// text without digits makes int.Parse throw.
			return int.Parse(Regex.Match(text, @"-?\d+").Value);
		}

		static float Signed(float angle)
		{
			// Maps 0 to 360 onto -180 to 180: 350 gives -10, and 20 stays 20.
			return Mathf.DeltaAngle(0f, angle);
		}

		[Fact]
		public void InstrumentsShowTheTakeOffAndAClimbingTurn()
		{
			Launch();
			EngineHost.RunFrames(2);
			Assert.Matches(@"^12:\d\d PM$", Find<TMP_Text>("Instruments/Clock/Text").text);

			RectTransform needle = Find<RectTransform>("Instruments/AngleOfAttack/Needle");
			float lastNeedle = needle.localEulerAngles.z, largestJump = 0f;
			System.Action run = () =>
			{
				EngineHost.Frame();
				// DeltaAngle counts a wrap from 359 to 1 as a jump of 2 rather than 358.
				largestJump = Mathf.Max(largestJump, Mathf.Abs(Mathf.DeltaAngle(lastNeedle, needle.localEulerAngles.z)));
				lastNeedle = needle.localEulerAngles.z;
			};

			EngineHost.SetAxis("throttle joystick", -1f);
			for (int i = 0; i < 500; i++) run();
			RectTransform speedTrend = Find<RectTransform>("Instruments/AltSpeed/SpeedTrend");
			Assert.True(speedTrend.sizeDelta.y > 10f, "speed trend while accelerating: " + speedTrend.sizeDelta.y);
			Assert.Equal(0f, speedTrend.localEulerAngles.z);

			while (TGAircraftFacade.altimeterAltitude < 150f && Time.frameCount < 5000) run();
			float startHeading = TGAircraftFacade.aircraftTransform.eulerAngles.y;
			EngineHost.Click(EngineHost.Find("AutoPilot/Speed/Minus"));
			EngineHost.Press(EngineHost.Find("AutoPilot/Heading/Plus"), true);
			for (int i = 0; i < 300; i++) run();
			EngineHost.Press(EngineHost.Find("AutoPilot/Heading/Plus"), false);
			EngineHost.Press(EngineHost.Find("AutoPilot/Altitude/Plus"), true);
			for (int i = 0; i < 500; i++) run();
			EngineHost.Press(EngineHost.Find("AutoPilot/Altitude/Plus"), false);
			EngineHost.Click(EngineHost.Find("AutoPilot/OnOff"));
			while (!TGAircraft.aircraft.autoPilot.autoPilotOn && Time.frameCount < 8000) run();
			for (int i = 0; i < 300; i++) run();
			float bank = TGAircraftFacade.aircraftTransform.eulerAngles.z;
			Assert.True(Mathf.Abs(Signed(bank)) > 1f, "banked " + bank);
			Assert.True(TGAircraftFacade.getAileronInput() != 0f);
			// The yoke turns -50 degrees per unit of aileron: an input of 0.2 expects -10, within
			// half a degree.
			Assert.InRange(Mathf.DeltaAngle(-TGAircraftFacade.getAileronInput() * 50f, Find<RectTransform>("Layout/Infos/Yoke").localEulerAngles.z), -0.5f, 0.5f);
			EngineHost.RunFrames(12);
			// The bank instruments are read twelve frames after the bank was sampled, and they are
			// checked to within 3 degrees and 2 units.
			Assert.InRange(Mathf.DeltaAngle(-bank, Find<RectTransform>("Instruments/Bank/Scale").localEulerAngles.z), -3f, 3f);
			// The square sits at half the signed bank: a bank of 20 expects x between 8 and 12.
			Assert.InRange(Find<RectTransform>("Instruments/Bank/Square").anchoredPosition.x, Signed(bank) / 2f - 2f, Signed(bank) / 2f + 2f);

			float heading = TGAircraftFacade.aircraftTransform.eulerAngles.y;
			Assert.True(Mathf.Abs(Mathf.DeltaAngle(startHeading, heading)) > 10f, "the turn: " + startHeading + " -> " + heading);
			Assert.True(TGAircraftFacade.verticalSpeed > 0f);
			// The speed readout is IAS times 0.53, within 3: an IAS of 200 expects 103 to 109.
			Assert.InRange(Number(Find<TMP_Text>("Layout/Infos/Speed").text), (int)(TGAircraftFacade.IAS * 0.53f) - 3, (int)(TGAircraftFacade.IAS * 0.53f) + 3);
			Assert.InRange(Number(Find<TMP_Text>("Layout/Infos/Altitude").text), (int)TGAircraftFacade.altimeterAltitude - 5, (int)TGAircraftFacade.altimeterAltitude + 5);
			Assert.InRange(Number(Find<TMP_Text>("Layout/Infos/Heading").text), (int)heading - 2, (int)heading + 2);
			Assert.InRange(Number(Find<UIBitmapFont>("Instruments/AltSpeed/Speed").text), TGAircraftFacade.IAS - 3, TGAircraftFacade.IAS + 3);
			Assert.InRange(Number(Find<UIBitmapFont>("Instruments/AltSpeed/Altitude").text), (int)TGAircraftFacade.altimeterAltitude - 5, (int)TGAircraftFacade.altimeterAltitude + 5);
			Assert.Equal(0f, Find<RectTransform>("Instruments/AltSpeed/AltitudeTrend").localEulerAngles.z);
			Assert.InRange(Number(Find<UIBitmapFont>("Instruments/Compass/Text").text), (int)heading - 1, (int)heading + 1);
			Assert.InRange(Mathf.DeltaAngle(heading, Find<RectTransform>("Instruments/Compass/Rose").localEulerAngles.z), -1f, 1f);
			// The mark shows tens of degrees: a heading of 253 expects 24 to 26.
			Assert.InRange(Number(Find<UIBitmapFont>("Instruments/SimpleCompass/Mark1/Text").text), (int)(heading / 10f) - 1, (int)(heading / 10f) + 1);
			Assert.True(Number(Find<UIBitmapFont>("Instruments/VerticalSpeed").text) > 0);
			float angleOfAttack = float.Parse(Find<UIBitmapFont>("Instruments/AngleOfAttack/Text").text, CultureInfo.InvariantCulture);
			Assert.InRange(angleOfAttack, 0.1f, 16f);
			Assert.True(largestJump < 20f, "the angle-of-attack needle jumped " + largestJump);

			GameObject fps = EngineHost.Find("FPS");
			Assert.False(fps.activeSelf);
			EngineHost.Click(EngineHost.Find("FPSButton"));
			EngineHost.RunFrames(120);
			// After 120 frames with the FPS panel open, it reads 16.7 ms and 60 fps.
			Assert.Equal("16.7 ms (60 fps)", Find<Text>("FPS/Text").text);
			AssertNoErrors();
		}
	}
}
