/*
 * Plans GPS routes on the menu's map by clicking city points, fixes and the add button. It then
 * checks the route rows, the planner's refusals, the listed custom-mission rows, and the
 * PlayerPrefs and file that a save leaves behind. OpenPlanner opens the cezna172 family's
 * new-route map on one city, AddPoint adds a fix, and Rows, Message and Row read back the route
 * panel, the message box and the listed mission. The first route saved in a run is listed as
 * mission_customplayermission_4, which Row relies on. One test runs under a comma-decimal culture
 * and relaunches to check the saved reward.
 */
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;

namespace Game.Tests
{
	public class GpsRouteTests : EngineTest
	{
		static void Click(string path)
		{
			// Unlike FlyingTests' helper, every click here is followed by two frames before the
			// next click or read.
			Assert.True(EngineHost.Click(EngineHost.Find(path)), "nothing to click at " + path);
			EngineHost.RunFrames(2);
		}

		/// <summary>The menu's New route on the family's missions, with a city of the map open.</summary>
		static void OpenPlanner(string city)
		{
			OpenMenu();
			Click("Canvas/Families/cezna172");
			Click("Canvas/NewRoute");
			Click(city + "Point");
		}

		static void AddPoint(string city, string fix)
		{
			// A fix is added in two clicks: the fix on the city's map opens the AddFix panel, and
			// that panel's button adds the fix to the route.
			Click("FixesParent/" + city + "/" + fix);
			Click("AddFix/AddButton");
		}

		static string Message()
		{
			return Find<TMP_Text>("MessageBox/Text").text;
		}

		/// <summary>
		/// One child per accepted route point, in route order.
		/// </summary>
		static Transform Rows { get { return EngineHost.Find("GPS/Routes").transform; } }

		static string Row(string text) { return Find<TMP_Text>("Canvas/Missions/Content/mission_customplayermission_4/" + text).text; }

		/// <summary>
		/// The custom routes' file in the persistent data path; the refusal test expects it not to
		/// exist, since nothing was saved.
		/// </summary>
		static string CustomFile { get { return Path.Combine(Application.persistentDataPath, "CustomMissions.bytes"); } }

		[Fact]
		public void ARouteBuiltByClicksIsSavedAndListedAsACustomMissionOfTheFamily()
		{
			OpenPlanner("SaintMartin");
			AddPoint("SaintMartin", "TNCM");
			// VOR/DME points stay hidden until this legend entry is clicked, as the refusal test
			// checks for PJM.
			Click("Legend/VOR_DME");
			AddPoint("SaintMartin", "PJM");
			AddPoint("SaintMartin", "TFFJ");
			Assert.Equal(3, Rows.childCount);
			Assert.Equal("St Barthelemy Gustaf III", Rows.GetChild(2).Find("WaypointText").GetComponent<TMP_Text>().text);
			// Row distances are whole kilometres, and the reward shown while planning is 99 for
			// this three-point route.
			Assert.Equal("33km", Rows.GetChild(2).Find("DistanceText").GetComponent<TMP_Text>().text);
			Assert.Equal("99", Find<TMP_Text>("GPS/RewardCash").text);

			Click("SaveRoute");
			Assert.Equal("ROUTE 4 saved successfully.", Message());
			Click("MessageBox/OK");
			// The listed row pads the number to two digits, while the save message and the title
			// use 4.
			Assert.Equal("ROUTE 04", Row("FlightNumber"));
			Assert.Equal("TNCM 28 - Princess Juliana Intl", Row("From"));
			Assert.Equal("TFFJ 10 - St Barthelemy Gustaf III", Row("To"));
			// Here the cash uses a comma for thousands and a point for decimals; the comma-decimal
			// test expects 32.327,27 for the same route.
			Assert.Equal("32,327.27", Row("CashReward"));
			Assert.Equal("00h23m", Row("TimeReward"));
			Assert.True(Find<Toggle>("Canvas/Missions/Content/mission_customplayermission_4").isOn);
			Assert.Equal("Runway_TFFJ_10_Threshold", PlayerPrefs.GetString("SELECTED_MISSION_TO_RUNWAY_OBJECT"));
			Assert.Equal("MISSION_ROUTE=SaintMartin|-1#SaintMartin|4#SaintMartin|-2#", PlayerPrefs.GetString("SELECTED_MISSION_ROUTE"));

			// After a relaunch the saved row must still be listed under the family, and selecting
			// it loads its bundle, origin runway and destination.
			Relaunch();
			Click("Canvas/Families/cezna172");
			Click("Canvas/Missions/Content/mission_customplayermission_4");
			Assert.Equal("customplayermission", PlayerPrefs.GetString("SELECTED_MISSION_BUNDLE"));
			Assert.Equal("Runway_TNCM_28_Threshold", PlayerPrefs.GetString("SELECTED_MISSION_FROM_RUNWAY_OBJECT"));
			Assert.Equal("TFFJ", TGGameManager.selectedMission.TO_ICAO);
			AssertNoErrors();
		}

		[Fact]
		public void ThePlannerRefusesEachFaultyPointAndRouteWithItsMessage()
		{
			OpenPlanner("SaintMartin");
			// An empty route is refused on save with the two-airport message.
			Click("SaveRoute");
			Assert.Equal("The route must have at least two Airports.", Message());
			Click("MessageBox/OK");
			Click("FixesParent/SaintMartin/TFFG");
			Assert.True(EngineHost.Find("AddFix").activeSelf);
			// Clicking the bare map closes the AddFix panel without adding the fix.
			Click("Map");
			Assert.False(EngineHost.Find("AddFix").activeSelf);
			Assert.False(EngineHost.Find("FixesParent/SaintMartin/PJM").activeSelf);
			Click("Legend/VOR_DME");
			AddPoint("SaintMartin", "PJM");
			Assert.Equal("The first point of a Route has to be an Airport.", Message());
			AddPoint("SaintMartin", "TNCM");
			// The same point twice in a row is refused, leaving a single TNCM.
			AddPoint("SaintMartin", "TNCM");
			Assert.Equal("Select a different waypoint.", Message());
			AddPoint("SaintMartin", "PJM");
			Click("SaveRoute");
			Assert.Equal("The Route must end in an Airport.", Message());
			// Removing the first row would leave PJM at the head, so the removal is refused with
			// the first-point message and both rows stay.
			Click("GPS/Routes/RoutePart(Clone)/Remove");
			Assert.Equal("The first point of a Route has to be an Airport.", Message());
			Assert.Equal(2, Rows.childCount);
			AddPoint("SaintMartin", "TNCM");
			Click("SaveRoute");
			// The route TNCM, PJM, TNCM is refused because it returns to its origin; removing its
			// third row brings it back to two rows.
			Assert.Equal("The destination airport must be different from the origin airport.", Message());
			Assert.True(EngineHost.Click(Rows.GetChild(2).Find("Remove").gameObject));
			Assert.Equal(2, Rows.childCount);

			// Two fingers closing on the city's map go back to the whole map, where another city opens.
			EngineHost.SetTouches(new Touch { position = new Vector2(300f, 300f), deltaPosition = new Vector2(10f, 0f) },
				new Touch { position = new Vector2(500f, 300f), deltaPosition = new Vector2(-10f, 0f) });
			EngineHost.Frame();
			// Touches at x 300 and 500, each moving 10 toward the other, make a closing pinch;
			// clearing the touches after that frame keeps the pinch to one frame.
			EngineHost.SetTouches();
			Click("LasVegasPoint");
			AddPoint("LasVegas", "KLAS");
			// A fix in another city is refused, so a route stays within the city of its first
			// point.
			Assert.Equal("Select a point on the previous city.", Message());
			Assert.Equal(2, Rows.childCount);
			Assert.False(File.Exists(CustomFile));
			AssertNoErrors();
		}

		[Fact]
		public void ARouteOnTheMapIsPreviewedAndASavedOneIsEditedOverwrittenAndDeleted()
		{
			OpenPlanner("SaintMartin");
			AddPoint("SaintMartin", "TNCM");
			AddPoint("SaintMartin", "TFFJ");
			Click("SaveRoute");
			Click("MessageBox/OK");

			Click("Canvas/Missions/Content/mission_cezna172_2/Route");
			Assert.Equal("FLIGHT 2", Find<TMP_Text>("GPS/RouteTitle").text);
			// A built-in mission's route can be shown too: its fixes fill the rows in order, and
			// the map line gets one point per fix.
			Assert.Equal(new[] { "TFFG", "SMV", "TFFJ" }, Enumerable.Range(0, Rows.childCount).Select(i => Rows.GetChild(i).GetComponent<RoutePartInfo>().fixInfo.name));
			Assert.Equal(3, Find<UILineRenderer>("Map/RouteLine").Points.Length);
			Click("Canvas/Back");

			Click("Canvas/Missions/Content/mission_customplayermission_4/Route");
			Assert.Equal("ROUTE 4", Find<TMP_Text>("GPS/RouteTitle").text);
			Assert.Equal(2, Rows.childCount);
			// On a saved route, the first Save switches to edit mode instead of saving.
			Click("SaveRoute");
			Assert.Equal("EDIT ROUTE 4", Find<TMP_Text>("GPS/RouteTitle").text);
			AddPoint("SaintMartin", "TFFG");
			Click("SaveRoute");
			Assert.Equal("Save as new Route or overwrite old Route ?", Message());
			// Overwrite keeps the number 4, and the file still holds exactly one mission marker,
			// so the old entry was replaced rather than joined by a second.
			Click("MessageBox/Overwrite");
			Assert.Equal("ROUTE 4 saved successfully.", Message());
			Click("MessageBox/OK");
			Assert.Equal("TFFG 30 - Grand Case L'Esperance", Row("To"));
			Assert.Single(File.ReadAllLines(CustomFile), line => line == "--- MISSION ---");
			Assert.True(Find<Toggle>("Canvas/Missions/Content/mission_customplayermission_4").isOn);
			// The overwritten route stays selected, and its new destination is written to
			// PlayerPrefs.
			Assert.Equal("TFFG", PlayerPrefs.GetString("SELECTED_MISSION_TO_ICAO"));

			Click("Canvas/Missions/Content/mission_customplayermission_4/Route");
			Click("GPS/DeleteRoute");
			Assert.Equal("Confirm route deletion ?", Message());
			Click("MessageBox/Yes");
			Assert.Equal("Route deleted.", Message());
			Click("MessageBox/OK");
			// Deletion asks for confirmation; afterwards the row is gone and the file has no
			// mission marker left.
			Assert.Null(EngineHost.Find("Canvas/Missions/Content/mission_customplayermission_4"));
			Assert.DoesNotContain("--- MISSION ---", File.ReadAllText(CustomFile));
			AssertNoErrors();
		}

		[Fact]
		public void OnADeviceWithCommaDecimalsASavedRouteKeepsItsDistanceAndRewardAfterARelaunch()
		{
			// The culture is switched only inside this callback. The distance stays 33km, but the
			// reward takes a point for thousands and a comma for decimals.
			OnACommaDecimalDevice(() =>
			{
				OpenPlanner("SaintMartin");
				AddPoint("SaintMartin", "TNCM");
				Click("Legend/VOR_DME");
				AddPoint("SaintMartin", "PJM");
				AddPoint("SaintMartin", "TFFJ");
				Assert.Equal("33km", Rows.GetChild(2).Find("DistanceText").GetComponent<TMP_Text>().text);
				Click("SaveRoute");
				Click("MessageBox/OK");
				Assert.Equal("32.327,27", Row("CashReward"));

				Relaunch();
				Click("Canvas/Families/cezna172");
				// The same text after a relaunch shows that the reward, read back from the save
				// under this culture, keeps its value.
				Assert.Equal("32.327,27", Row("CashReward"));
				Assert.Equal("00h23m", Row("TimeReward"));
				AssertNoErrors();
			});
		}
	}
}
