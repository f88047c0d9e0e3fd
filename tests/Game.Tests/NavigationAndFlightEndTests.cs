/*
 * Starts a mission through the menu and flies it with a simple autopilot that sets the throttle,
 * aileron, rudder and elevator axes once per pass of 60 frames. FlightTest holds the start
 * routine, the autopilot and small lookups. NavigationAndFlightEndTests uses them to check a
 * completed landing, crashes followed by revives, and the waypoint HUD. State is shared through
 * static game objects (TGAircraft, TGGameManager.Instance, HUDMissionStatus), PlayerPrefs unlock
 * keys and the HOURS currency in BrilaNia.Billing. StartMission has to run before FlyTo, because
 * FlyTo reads TGAircraft.aircraftTransform.
 */
using System;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
	/// <summary>A mission started from the menu and flown as a player does, by the throttle, aileron and
	/// elevator axes.</summary>
	public abstract class FlightTest : EngineTest
	{
		/// <summary>Picks the Cessna's mission in the menu and flies now. The aircraft and livery keys are what
		/// the menu's type and livery clicks leave.</summary>
		protected static void StartMission(int flight)
		{
			// Flights above 1 start locked, so the unlock key is written before the menu opens;
			// the menu then selects that flight, as the following assertion checks.
			if (flight > 1) PlayerPrefs.SetInt("MISSION_UNLOCKED_cezna172_" + flight, 1);
			OpenMenu();
			Assert.True(EngineHost.Click(EngineHost.Find("Canvas/Families/cezna172")));
			EngineHost.RunFrames(10);
			Assert.Equal(flight.ToString(), PlayerPrefs.GetString("SELECTED_MISSION_FLIGHT_NUMBER"));
			// These keys are written after the family click, so they replace whatever that click
			// left for the aircraft and its livery.
			PlayerPrefs.SetString("SELECTED_MISSION_AIRCRAFT_PREFAB", "Aircraft/cessna_172");
			PlayerPrefs.SetString("SELECTED_MISSION_AIRCRAFT_LIVERY_AIRPLANE", "Aircraft/Materials/cessna_172_airplane");
			PlayerPrefs.SetString("SELECTED_MISSION_AIRCRAFT_LIVERY_OPACITY", "Aircraft/Materials/cessna_172_opacity");
			Assert.True(EngineHost.Click(EngineHost.Find("Canvas/FlyNow")));
			// The wait is bounded by 600, and then 120 frames let the aircraft settle before any
			// input is given.
			EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "GameScene", 600);
			EngineHost.RunFrames(120);
			// FlyTo uses 0.99 on this axis to cut power, so -1 is the opposite end and gives
			// takeoff power.
			EngineHost.SetAxis("throttle joystick", -1f);
		}

		/// <summary>Once a second, banks and yaws toward the target and pitches to hold about 120 m; within `descent` metres
		/// of it, cuts the throttle, levels the wings, glides down, flares and holds the nose up on the roll-out. Stops when `done` or after `seconds`.</summary>
		protected static void FlyTo(Func<Vector3> target, float descent, Func<bool> done, float seconds)
		{
			bool landing = false;
			// Each pass runs 60 frames, so `seconds` limits the number of passes, and `done` is
			// tested once before each pass.
			for (int i = 0; i < seconds && !done(); i++)
			{
				Transform aircraft = TGAircraft.aircraftTransform;
				Vector3 to = target() - aircraft.position;
				float altitude = aircraft.position.y;
				// Atan2(x, z) gives the bearing to the target measured from +z toward +x, and
				// DeltaAngle turns it into a signed error from -180 to 180. Example: the target is
				// due east (90°) and the yaw is 60°, so error is 30, error/30 is 1, and aileron
				// and rudder are clamped to 0.5.
				float error = Mathf.DeltaAngle(aircraft.eulerAngles.y, Mathf.Atan2(to.x, to.z) * Mathf.Rad2Deg);
				// Below 20 m, or once landing has begun, the wings and rudder are held neutral.
				EngineHost.SetAxis("aileron", altitude > 20f && !landing ? Mathf.Clamp(error / 30f, -0.5f, 0.5f) : 0f);
				EngineHost.SetAxis("rudder", altitude > 20f && !landing ? Mathf.Clamp(error / 30f, -0.5f, 0.5f) : 0f);
				// eulerAngles.x grows when the nose goes down, so it is negated to make nose-up
				// positive. The target pitch is (120 - altitude)/20 clamped to -8..3. At 100 m
				// that is 1°; on the ground it is 6, clamped to 3.
				float pitch = -Mathf.DeltaAngle(0f, aircraft.eulerAngles.x), climb = Mathf.Clamp((120f - altitude) / 20f, -8f, 3f);
				// Example: target 1°, pitch 0 gives (1 - 0)/10 = 0.1 on the elevator, and the
				// result is kept within ±0.3.
				if (!landing) EngineHost.SetAxis("elevator", Mathf.Clamp((climb - pitch) / 10f, -0.3f, 0.3f));
				// Only the horizontal distance counts. With descent 0 the landing branch can never
				// start, so the aircraft just keeps heading for the target.
				if (!landing && new Vector2(to.x, to.z).magnitude < descent)
				{
					landing = true;
					EngineHost.SetAxis("throttle joystick", 0.99f);
					EngineHost.SetAxis("elevator", 0f);
				}
				// The aircraft glides with a neutral elevator until it is below 15 m, then holds
				// 0.2 up for the flare and the roll-out.
				if (landing) EngineHost.SetAxis("elevator", altitude < 15f ? 0.2f : 0f);
				EngineHost.RunFrames(60);
			}
		}

		/// <summary>
		/// Airports are found by a scene object named after their ICAO code.
		/// </summary>
		protected static Vector3 Airport(string icao)
		{
			return GameObject.Find(icao).transform.position;
		}

		/// <summary>Flies the mission from its departure to a landing at TFFG.</summary>
		protected static void FlyToTFFG()
		{
			// Descent begins 2100 m from TFFG. The loop stops when the MissionStatus panel shows,
			// or after 300 passes.
			FlyTo(() => Airport("TFFG"), 2100f, () => Shown("MissionStatus"), 300f);
		}

		protected static string Text(string path)
		{
			return EngineHost.Find(path).GetComponent<TMP_Text>().text;
		}
	}

	public class NavigationAndFlightEndTests : FlightTest
	{
		/// <summary>
		/// The first leg stops at the first touchdown smoke and checks it appears on the ground;
		/// the second continues to completion. After that the test checks the hours reward, the
		/// video bonus and the unlock as the menu shows it.
		/// </summary>
		[Fact]
		public void AMissionFlownToALandingAtItsDestinationCompletesAndUnlocksTheNextInTheMenu()
		{
			StartMission(1);
			Assert.Equal("DESTINATIONAIRPORT", GameObject.Find("TFFG").tag);
			FlyTo(() => Airport("TFFG"), 2100f, () => UnityEngine.Object.FindObjectOfType<RoadSmokeManager>() != null, 300f);
			Assert.True(TGAircraft.aircraftTransform.position.y < 3f, "touchdown smoke in the air");
			FlyToTFFG();
			Assert.True(HUDMissionStatus.MissionCompleted);
			Assert.True(TGAircraft.aircraft.wheelsManager.isGrounded());
			Assert.True(Vector3.Distance(TGAircraft.aircraftTransform.position, Airport("TFFG")) < 1500f);
			Assert.Equal("MISSION COMPLETED", Text("MissionStatus/Title"));
			// Completing flight 1 writes the unlock key for flight 2.
			Assert.Equal(1, PlayerPrefs.GetInt("MISSION_UNLOCKED_cezna172_2"));

			// The flight-completed panel is checked only after 11 seconds have run.
			EngineHost.RunSeconds(11f);
			Assert.True(Shown("Layout/FlightCompleted/Completed"));
			Assert.False(Shown("Layout/FlightCompleted/MissionFailed"));
			Assert.Equal("Flight 1", Text("FlightCompleted/FlightNumber"));
			float flown = TGGameManager.Instance.FlightHours;
			Assert.True(flown > 0f);
			// The flight hours and the HOURS currency are one balance and must agree to five
			// decimals.
			Assert.Equal(flown, BrilaNia.Billing.GetCurrencyAmount(TGInAppsCurrencyName.HOURS), 5);

			Assert.True(EngineHost.Click(EngineHost.Find("FlightCompleted/WatchVideo")));
			// The video bonus multiplies both values by 1.1. Example: 0.5 h becomes 0.55 h.
			Assert.Equal(flown * 1.1f, TGGameManager.Instance.FlightHours, 5);
			Assert.Equal(flown * 1.1f, BrilaNia.Billing.GetCurrencyAmount(TGInAppsCurrencyName.HOURS), 5);
			Assert.True(UnityEngine.Object.FindObjectOfType<HudFlightCompleted>().video10.activeSelf);

			Assert.True(EngineHost.Click(EngineHost.Find("FlightCompleted/Completed/Continue")));
			EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "MenuScene", 600);
			EngineHost.RunFrames(5);
			Assert.True(EngineHost.Click(EngineHost.Find("Canvas/Families/cezna172")));
			EngineHost.RunFrames(10);
			Assert.False(EngineHost.Find("Canvas/Missions/Content/mission_cezna172_2/Locked").activeSelf);
			AssertNoErrors();
		}

		/// <summary>
		/// Each of the two passes dives to a crash, checks the fire effects, the failed panel and a
		/// simulation frozen at timeScale 0, then revives. Doing it twice shows that a revive works
		/// more than once, and the final landing shows that hours are still earned afterwards.
		/// </summary>
		[Fact]
		public void CrashesShowTheFailedPanelAndARevivedAircraftFliesOnToLandAndEarnItsHours()
		{
			StartMission(1);
			// Thirty seconds of climb come first, so the forced dive ends in a crash rather than a
			// ground roll.
			EngineHost.RunSeconds(30f);
			for (int crash = 0; crash < 2; crash++)
			{
				EngineHost.SetAxis("elevator", -1f);
				EngineHost.RunUntil(() => TGAircraft.aircraft.destroyAircraft.isAirplaneDead, 3000);
				Assert.True(TGAircraft.aircraft.destroyAircraft.isAirplaneDead);
				Assert.NotNull(GameObject.Find("Flame(Clone)"));
				Assert.NotNull(GameObject.Find("Sparkle(Clone)"));
				Assert.Equal("MISSION FAILED", Text("MissionStatus/Title"));
				EngineHost.RunSeconds(11f);
				Assert.True(Shown("Layout/FlightCompleted/MissionFailed"));
				Assert.NotNull(GameObject.Find("Explosion(Clone)"));
				Assert.Equal(0f, Time.timeScale);

				// The elevator is neutralised before reviving so the restored aircraft does not
				// dive straight back into the ground.
				EngineHost.SetAxis("elevator", 0f);
				Assert.True(EngineHost.Click(EngineHost.Find("FlightCompleted/Revive")));
				Assert.False(TGAircraft.aircraft.destroyAircraft.isAirplaneDead);
				Assert.False(Shown("Layout/FlightCompleted"));
				Assert.Equal(1f, Time.timeScale);
				EngineHost.RunSeconds(5f);
				// Five seconds after the revive, the aircraft is expected above 300 m and without
				// flames.
				Assert.True(TGAircraft.aircraftTransform.position.y > 300f);
				Assert.Null(GameObject.Find("Flame(Clone)"));
			}

			float before = TGGameManager.Instance.FlightHours;
			FlyToTFFG();
			Assert.True(HUDMissionStatus.MissionCompleted);
			EngineHost.RunSeconds(11f);
			Assert.True(Shown("Layout/FlightCompleted/Completed"));
			Assert.True(TGGameManager.Instance.FlightHours > before);
			Assert.Equal(TGGameManager.Instance.FlightHours, BrilaNia.Billing.GetCurrencyAmount(TGInAppsCurrencyName.HOURS), 5);
		}

		/// <summary>
		/// Flight 2 has one waypoint, SMV. The arrow points at it until it is passed and then
		/// points at "w-landing".
		/// </summary>
		[Fact]
		public void ARoutesWaypointIsPassedWithTheArrowDistanceMinimapAndGpsMapFollowing()
		{
			StartMission(2);
			TGGameManager manager = TGGameManager.Instance;
			Assert.Equal(1, manager.totalWaypoints);
			GameObject waypoint = manager.waypointsToPass[0];
			Assert.Equal("SMV", waypoint.GetComponentInChildren<TMP_Text>().text);
			SetaPointToMission arrow = UnityEngine.Object.FindObjectOfType<SetaPointToMission>();
			Assert.True(arrow.toLook == waypoint.transform);

			// With descent 0 there is no landing. The aircraft heads for the waypoint until its
			// IAS passes 200, so the readouts are checked while it is moving.
			FlyTo(() => waypoint.transform.position, 0f, () => TGAircraftFacade.IAS > 200, 60f);
			EngineHost.RunSeconds(5f);
			// The distance is truncated to whole kilometres, and the readouts may be one below it,
			// or one above it for the HUD text.
			int km = (int)(Vector3.Distance(waypoint.transform.position, TGAircraft.aircraftTransform.position) / 1000f);
			Assert.InRange(TGAircraftFacade.getDistanceToAirport(), km - 1, km);
			Assert.InRange(int.Parse(Regex.Match(Text("LandingHelper/Distance"), @"^DISTANCE: (\d+) km$").Groups[1].Value), km - 1, km + 1);
			Match eta = Regex.Match(TGAircraftFacade.getETA(), @"^(\d+):(\d\d)$");
			Assert.True(eta.Success);
			// The ETA is read as h:mm and turned into minutes. Example: 30 km at an IAS of 200
			// gives 9 minutes, shown as "0:09", and it must fall within one minute of that.
			float minutes = TGAircraftFacade.getDistanceToAirport() / (float)TGAircraft.aircraft.IAS * 60f;
			Assert.InRange(int.Parse(eta.Groups[1].Value) * 60 + int.Parse(eta.Groups[2].Value), minutes - 1f, minutes + 1f);

			// Adding worldOffset to the scene position gives the world coordinates that the
			// minimap and GPS map use.
			Vector3 world = TGAircraft.aircraftTransform.position + manager.worldOffset;
			TGMinimapController minimap = UnityEngine.Object.FindObjectOfType<TGMinimapController>();
			Rect uv = minimap.minimapImage.uvRect;
			// The uv rect is centred on the aircraft. Example: world.x 0 and a width of 0.2 give
			// uv.x = 0.5 - 0.1 = 0.4.
			Assert.Equal(world.x / 50574.5f + 0.5f - uv.width / 2f, uv.x, 3);
			Assert.Equal(world.z / 50574.375f + 0.5f - uv.height / 2f, uv.y, 3);
			Vector3 toDestination = Airport("TFFJ") - TGAircraft.aircraftTransform.position;
			Assert.True(Vector2.Angle(minimap.PlayerDestination.anchoredPosition, new Vector2(toDestination.x, toDestination.z)) < 2f);
			Vector2 icon = EngineHost.Find("planeIcon").GetComponent<RectTransform>().anchoredPosition;
			// The GPS plane icon uses the same scaled world position multiplied by 2048.
			Assert.Equal(world.x / 50574.5f * 2048f, icon.x, 0);
			Assert.Equal(world.z / 50574.375f * 2048f, icon.y, 0);
			Assert.Equal(3, EngineHost.Find("RouteLine").GetComponent<UnityEngine.UI.Extensions.UILineRenderer>().Points.Length);

			// Once the passed waypoint is destroyed it compares false, so the target switches to
			// TFFJ.
			FlyTo(() => waypoint ? waypoint.transform.position : Airport("TFFJ"), 0f, () => manager.waypointsToPass.Count == 0, 300f);
			Assert.Empty(manager.waypointsToPass);
			Assert.False(waypoint);
			// The arrow is only checked after two frames, once it has moved on to the landing
			// object.
			EngineHost.RunFrames(2);
			Assert.True(arrow.toLook != null && arrow.toLook.name == "w-landing");
			int toAirport = (int)(Vector3.Distance(TGGameManager.toAirport, TGAircraft.aircraftTransform.position) / 1000f);
			Assert.InRange(TGAircraftFacade.getDistanceToAirport(), toAirport - 1, toAirport + 1);
			AssertNoErrors();
		}
	}
}
