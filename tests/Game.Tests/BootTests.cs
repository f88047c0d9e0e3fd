/*
 * Covers the boot path. A first launch opens TutorialScene with the aircraft on the TNCM runway 10
 * threshold, facing runway 28. A relaunch opens MenuScene with one BrilaNia. The loading screen
 * shows its version and a bar that never shrinks, and a full throttle rolls the aircraft along the
 * runway. Threshold looks up a named position in an airport's parallel Names and Positions arrays.
 * AircraftWorldPosition puts the aircraft in the same frame so the two can be compared.
 */
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class BootTests : EngineTest
	{
		static Vector3 Threshold(string icao, string runway)
		{
			AirportData airport = GameObject.Find(icao).GetComponent<AirportData>();
			// IndexOf gives -1 for a missing runway name, which makes the Positions lookup throw.
			return airport.Positions[System.Array.IndexOf(airport.Names, "Runway_" + icao + "_" + runway + "_Threshold")];
		}

		static Vector3 AircraftWorldPosition()
		{
			// Adding worldOffset to the transform position gives a point that the tests compare
			// directly with the airport's positions.
			return TGAircraft.aircraftTransform.position + TGGameManager.Instance.worldOffset;
		}

		[Fact]
		public void FirstLaunchPlaysTheTutorialOnTheRunwayAndTheNextOpensTheMenu()
		{
			Launch();
			Assert.Equal("TutorialScene", SceneManager.GetActiveScene().name);
			EngineHost.RunFrames(30);
			Assert.True(Vector3.Distance(AircraftWorldPosition(), Threshold("TNCM", "10")) < 5f);
			// The vector from the runway 10 threshold to the runway 28 threshold is the direction
			// of the runway, and the aircraft must face within 1 degree of it.
			Vector3 along = Threshold("TNCM", "28") - Threshold("TNCM", "10");
			Assert.True(Vector3.Angle(TGAircraft.aircraftTransform.forward, along) < 1f);
			Assert.NotNull(Object.FindObjectOfType<HUDInfos>());
			AssertNoErrors();

			Relaunch();
			Assert.Equal("MenuScene", SceneManager.GetActiveScene().name);
			Assert.Single(Object.FindObjectsOfType<BrilaNia>());
			AssertNoErrors();
		}

		[Fact]
		public void LoadingScreenShowsTheVersionFillsItsBarAndKeepsBrilaNia()
		{
			// With this pref set, the loading scene goes on to MenuScene rather than the tutorial,
			// as the asserts below expect.
			PlayerPrefs.SetInt("LOAD_TUTORIAL", 69);
			SceneManager.LoadScene(0);
			EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "LoadingScene", 10);
			EngineHost.RunFrames(2);
			Assert.Matches(@"^V3\.5\.5 \(35506\) Q\d$", Find<UIBitmapFont>("Canvas/Version").text);
			BrilaNia brilaNia = BrilaNia.Instance;
			Image bar = Find<Image>("Canvas/LoadingBar");
			UIBitmapFont percentage = Find<UIBitmapFont>("Canvas/Percentage");
			float last = 0f;
			// Each frame the bar's fill must be no lower than the frame before. Time.frameCount <
			// 300 ends the loop if the scene never changes.
			while (SceneManager.GetActiveScene().name == "LoadingScene" && Time.frameCount < 300)
			{
				Assert.True(bar.fillAmount >= last);
				last = bar.fillAmount;
				EngineHost.Frame();
			}
			Assert.Equal("100%", percentage.text);
			Assert.Equal("MenuScene", SceneManager.GetActiveScene().name);
			// The same BrilaNia instance must survive the change from LoadingScene to MenuScene.
			Assert.True(brilaNia == BrilaNia.Instance);
			AssertNoErrors();
		}

		[Fact]
		public void ThrottleUpRollsTheAircraftDownTheRunwayWithTheSpeedOnTheHud()
		{
			Launch();
			EngineHost.RunFrames(10);
			Vector3 start = AircraftWorldPosition();
			EngineHost.SetAxis("throttle joystick", -1f);
			EngineHost.RunSeconds(12f);
			Vector3 moved = AircraftWorldPosition() - start;
			Vector3 along = Threshold("TNCM", "28") - Threshold("TNCM", "10");
			Assert.True(moved.magnitude > 50f);
			// Only the horizontal part of the motion is compared, y set to 0, so a change in
			// height cannot add to the angle.
			Assert.True(Vector3.Angle(new Vector3(moved.x, 0f, moved.z), along) < 5f);
			// Groups[1] holds the digits of "Speed N kts". If the text does not match, the value
			// is empty and int.Parse throws.
			int knots = int.Parse(Regex.Match(Find<TMP_Text>("Layout/Infos/Speed").text, @"Speed (\d+) kts").Groups[1].Value);
			Assert.True(knots > 20);
			AssertNoErrors();
		}
	}
}
