/*
 * Drives the autopilot only through the HUD panel, with clicks and buttons held for a number of
 * frames. It reads the results back from on-screen texts with Number. The test first checks that
 * switching on below 300 ft is refused. It then checks that the targets set with the steppers are
 * reached and held, and that switching off returns the throttle to the player.
 */
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Job 17: the autopilot from the HUD's panel.</summary>
	public class AutoPilotTests : EngineTest
	{
		/// <summary>
		/// Takes the first signed integer anywhere in the text, so "Speed 132 kts" gives 132. A
		/// text with no digits makes the match value empty, and int.Parse then throws.
		/// </summary>
		static int Number(string text)
		{
			return int.Parse(Regex.Match(text, @"-?\d+").Value);
		}

		/// <summary>Holds a stepper's button down for the frames given, as a finger would.</summary>
		static void Hold(string path, int frames)
		{
			GameObject button = EngineHost.Find(path);
			// Only the press down is asserted; the release's result is not checked.
			Assert.True(EngineHost.Press(button, true));
			EngineHost.RunFrames(frames);
			EngineHost.Press(button, false);
		}

		[Fact]
		public void AutoPilotRefusedLowThenReachesAndHoldsItsTargetsAndGivesBackTheControls()
		{
			Launch();
			EngineHost.SetAxis("throttle joystick", -1f);
			EngineHost.RunFrames(300);
			EngineHost.Click(EngineHost.Find("AutoPilot/OnOff"));
			Assert.Equal("Auto Pilot will turn On after 300 ft", Find<TMP_Text>("Tip/Label").text);
			Assert.False(TGAircraft.aircraft.autoPilot.autoPilotOn);

			Hold("AutoPilot/Speed/Plus", 1245);
			Hold("AutoPilot/Altitude/Plus", 300);
			Hold("AutoPilot/Heading/Plus", 300);
			Assert.Equal("250", Find<TMP_Text>("AutoPilot/Speed/Value").text);
			Assert.Equal("610", Find<TMP_Text>("AutoPilot/Altitude/Value").text);
			Assert.Equal("61", Find<TMP_Text>("AutoPilot/Heading/Value").text);
			// The autopilot switches itself on later, once the climb allows it, with no second
			// click.
			Assert.True(EngineHost.RunUntil(() => TGAircraft.aircraft.autoPilot.autoPilotOn, 3000));
			Assert.Equal("Auto Pilot On.", Find<TMP_Text>("Tip/Label").text);

			// 60 s to settle, then three checks 10 s apart that each readout stays in its range.
			EngineHost.RunSeconds(60f);
			for (int i = 0; i < 3; i++)
			{
				EngineHost.RunSeconds(10f);
				Assert.InRange(Number(Find<UIBitmapFont>("Instruments/AltSpeed/Speed").text), 248, 252);
				Assert.InRange(Number(Find<TMP_Text>("Layout/Infos/Speed").text), 131, 134);
				Assert.Equal(610, Number(Find<TMP_Text>("Layout/Infos/Altitude").text));
				Assert.Equal(61, Number(Find<TMP_Text>("Layout/Infos/Heading").text));
			}

			EngineHost.Click(EngineHost.Find("AutoPilot/OnOff"));
			Assert.Equal("Auto Pilot Off", Find<TMP_Text>("Tip/Label").text);
			Assert.False(TGAircraft.aircraft.autoPilot.autoPilotOn);
			// With the autopilot off, the 0.98 throttle setting must win, so the speed falls below
			// 240 within 20 s.
			EngineHost.SetAxis("throttle joystick", 0.98f);
			EngineHost.RunSeconds(20f);
			Assert.True(Number(Find<UIBitmapFont>("Instruments/AltSpeed/Speed").text) < 240);
			AssertNoErrors();
		}
	}
}
