/*
 * Drives the menu scene with EngineHost clicks and frame runs, and checks what the mission list
 * and the GPS map build from their data. Each test starts with OpenMenu, clicks a family under
 * Canvas/Families, then runs frames before reading rows or fixes. The selected mission is checked
 * three ways: the row's Toggle, the SELECTED_MISSION_* PlayerPrefs keys and
 * TGGameManager.selectedMission. The last test repeats the numeric checks inside
 * OnACommaDecimalDevice, so both the formatting of shown numbers and the parsing of stored
 * coordinates are exercised under a comma-decimal culture.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class MenuTests : EngineTest
	{
		/// <summary>
		/// With no unlock keys set, only flight 1 of cezna172 is open and selected. Setting
		/// MISSION_UNLOCKED_cezna172_2 and rebuilding the list moves the lock and the selection to
		/// flight 2.
		/// </summary>
		[Fact]
		public void AFamilyListsItsMissionsWithLocksAndRewardsAndARowSelectsTheMission()
		{
			OpenMenu();
			Assert.True(EngineHost.Click(EngineHost.Find("Canvas/Families/cezna172")));
			EngineHost.RunFrames(10);
			Transform rows = EngineHost.Find("Canvas/Missions/Content").transform;
			// Rows are compared in child order, so the list must be built in flight-number order.
			Assert.Equal(new[] { "mission_cezna172_1", "mission_cezna172_2", "mission_cezna172_3" },
				Enumerable.Range(0, rows.childCount).Select(i => rows.GetChild(i).name));
			Assert.Equal("FLIGHT 01", Find<TMP_Text>("Canvas/Missions/Content/mission_cezna172_1/FlightNumber").text);
			Assert.Equal("TNCM 10 - Princess Juliana Intl", Find<TMP_Text>("Canvas/Missions/Content/mission_cezna172_1/From").text);
			// The reward is shown with a group separator and two decimals; the comma test expects
			// "9.322,40" for the same value.
			Assert.Equal("9,322.40", Find<TMP_Text>("Canvas/Missions/Content/mission_cezna172_1/CashReward").text);
			Assert.False(EngineHost.Find("Canvas/Missions/Content/mission_cezna172_1/Locked").activeSelf);
			Assert.True(EngineHost.Find("Canvas/Missions/Content/mission_cezna172_2/Locked").activeSelf);
			Assert.True(Find<Toggle>("Canvas/Missions/Content/mission_cezna172_1").isOn);
			Assert.Equal("TFFG", PlayerPrefs.GetString("SELECTED_MISSION_TO_ICAO"));
			Assert.Equal("1", TGGameManager.selectedMission.FLIGHT_NUMBER);

			// An unlock written straight to PlayerPrefs only shows once the list is rebuilt, which
			// is why the test clicks another family and then clicks back.
			PlayerPrefs.SetInt("MISSION_UNLOCKED_cezna172_2", 1);
			Assert.True(EngineHost.Click(EngineHost.Find("Canvas/Families/leerjet")));
			Assert.True(EngineHost.Click(EngineHost.Find("Canvas/Families/cezna172")));
			EngineHost.RunFrames(10);
			Assert.False(EngineHost.Find("Canvas/Missions/Content/mission_cezna172_2/Locked").activeSelf);
			// With flights 1 and 2 unlocked, the toggle moves to flight 2 and the destination key
			// changes with it.
			Assert.True(Find<Toggle>("Canvas/Missions/Content/mission_cezna172_2").isOn);
			Assert.Equal("TFFJ", PlayerPrefs.GetString("SELECTED_MISSION_TO_ICAO"));
			AssertNoErrors();
		}

		/// <summary>
		/// Opening NewRoute fills gps.airportInfos keyed by ICAO code, and clicking a city point
		/// creates one child per fix under FixesParent/&lt;city&gt;.
		/// </summary>
		[Fact]
		public void OpeningACityOnTheMapLoadsItsFixesAndRunways()
		{
			OpenMenu();
			Assert.True(EngineHost.Click(EngineHost.Find("Canvas/Families/cezna172")));
			EngineHost.RunFrames(5);
			Assert.True(EngineHost.Click(EngineHost.Find("Canvas/NewRoute")));
			EngineHost.RunFrames(5);
			GPSMissionsManager gps = Object.FindObjectOfType<GPSMissionsManager>();
			Assert.Equal(new[] { "10", "28" }, gps.airportInfos["TNCM"].runways.Select(r => r.FullNumber));
			// Index 1 of KHND's runways keeps its letter suffix in FullNumber.
			Assert.Equal("35R", gps.airportInfos["KHND"].runways[1].FullNumber);

			Assert.True(EngineHost.Click(EngineHost.Find("SaintMartinPoint")));
			EngineHost.RunFrames(2);
			Transform fixes = EngineHost.Find("FixesParent/SaintMartin").transform;
			Assert.Equal(14, fixes.childCount);
			FixInfo tffg = fixes.Find("TFFG").GetComponent<FixInfo>();
			Assert.Equal(FixTypes.AirportHard, tffg.type);
			Assert.Equal("Grand Case L'Esperance", tffg.descriptiveName);
			Assert.Equal(FixTypes.VOR_DME, fixes.Find("PJM").GetComponent<FixInfo>().type);
			// Latitude is compared to four decimals because it is a float parsed from text.
			Assert.Equal(18.1001f, tffg.latitude, 4);
			AssertNoErrors();
		}

		/// <summary>
		/// Under a comma-decimal culture the shown reward swaps its separators, while parsed
		/// coordinates keep the values they have in the invariant case.
		/// </summary>
		[Fact]
		public void OnADeviceWithCommaDecimalsTheMissionsFixesAndRunwaysReadAsShipped()
		{
			OnACommaDecimalDevice(() =>
			{
				OpenMenu();
				Assert.True(EngineHost.Click(EngineHost.Find("Canvas/Families/cezna172")));
				EngineHost.RunFrames(10);
				Assert.Equal("9.322,40", Find<TMP_Text>("Canvas/Missions/Content/mission_cezna172_1/CashReward").text);
				Assert.True(EngineHost.Click(EngineHost.Find("Canvas/NewRoute")));
				EngineHost.RunFrames(5);
				GPSMissionsManager gps = Object.FindObjectOfType<GPSMissionsManager>();
				// This runway latitude matches the dotted value, so the data is not read with the
				// device culture; a comma culture would read the dot as a group separator.
				Assert.Equal(18.04113f, gps.airportInfos["TNCM"].runways[0].Latitude, 4);
				Assert.True(EngineHost.Click(EngineHost.Find("SaintMartinPoint")));
				EngineHost.RunFrames(2);
				Transform tffg = EngineHost.Find("FixesParent/SaintMartin/TFFG").transform;
				Assert.Equal(18.1001f, tffg.GetComponent<FixInfo>().latitude, 4);
				// The fix's anchored x is derived from its coordinates, so it only lands at -286.9
				// when those coordinates were parsed correctly.
				Assert.Equal(-286.9f, ((RectTransform)tffg).anchoredPosition.x, 2);
				AssertNoErrors();
			});
		}
	}
}
