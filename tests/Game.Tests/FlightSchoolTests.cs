/*
 * Covers the flight school from the menu's lesson list to flying the lessons in GameScene.
 * OpenSchool and Fly follow the player's clicks through the menu. Fly returns the scene's
 * FSMissionController, so a test can read it or overwrite its fields while the lesson runs. The
 * theory starts every kind from lesson 1, zeroing TotalObjectives and switching MissionType on
 * that one controller. FlyInTheAir marks the earlier lessons done in PlayerPrefs and checks that
 * the aircraft starts fast and high. Tip, Status and Hint read the HUD texts that the assertions
 * compare.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>The flight school in the menu (job 11) and its lessons flown in GameScene (job 26).</summary>
	public class FlightSchoolTests : EngineTest
	{
		/// <summary>
		/// Opens the menu and clicks the flight school entry, allowing 30 frames for the lesson
		/// list to appear.
		/// </summary>
		static void OpenSchool()
		{
			OpenMenu();
			Assert.True(EngineHost.Click(EngineHost.Find("Canvas/FlightSchool")));
			EngineHost.RunFrames(30);
		}

		/// <summary>
		/// Lessons are found by the number in their object name. In these tests IsLocked reads 1
		/// for a lesson that shows Fly and 0 for one that shows the unlock purchase instead.
		/// </summary>
		static FSButtonSelect Lesson(int number) { return Find<FSButtonSelect>("Content/Lesson" + number); }


		/// <summary>Picks the lesson, presses Fly and runs until the lesson's prefab has placed the aircraft.</summary>
		static FSMissionController Fly(int number)
		{
			OpenSchool();
			Assert.True(EngineHost.Click(Lesson(number).gameObject));
			EngineHost.RunFrames(5);
			Assert.True(EngineHost.Click(EngineHost.Find("FSCanvas(Clone)/Fly")));
			// Waits up to 600 frames for GameScene, then 10 more so the lesson prefab places the
			// aircraft before the controller is looked up.
			EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "GameScene", 600);
			EngineHost.RunFrames(10);
			return Object.FindObjectOfType<FSMissionController>();
		}

		static string Tip() { return Find<TMP_Text>("FSTip/Label").text; }

		/// <summary>
		/// Returns an empty string while the status panel is hidden, so a lesson still running is
		/// expected as "".
		/// </summary>
		static string Status() { return EngineHost.Find("MissionStatus").activeInHierarchy ? Find<TMP_Text>("MissionStatus/Title").text : ""; }

		[Fact]
		public void TheSchoolShowsLockedLessonsSelectsOneAndTheUnlockPurchaseOpensAllAndTheCertificate()
		{
			OpenSchool();
			Assert.Equal(1, Lesson(1).IsLocked);
			Assert.Equal(0, Lesson(2).IsLocked);
			Assert.True(Shown("FSCanvas(Clone)/Fly"));
			Assert.True(Shown("CertificateButton/Lock"));
			Assert.NotNull(Object.FindObjectOfType<TGAircraftInfo>());

			// Picking lesson 4 saves 3 as LAST_FSMISSION_SELECTED along with its prefab, aircraft
			// and start airport. It also swaps the preview to the school material, but shows the
			// unlock purchase in place of Fly.
			Assert.True(EngineHost.Click(Lesson(4).gameObject));
			EngineHost.RunFrames(5);
			Assert.False(Shown("FSCanvas(Clone)/Fly"));
			Assert.True(Shown("FSCanvas(Clone)/unlockfsmissions"));
			Assert.Equal(3, PlayerPrefs.GetInt("LAST_FSMISSION_SELECTED"));
			Assert.Equal("MissionPrefabs/Ufo", PlayerPrefs.GetString("FSMissionPrefab"));
			Assert.Equal("Aircraft/learjet_45", PlayerPrefs.GetString("SELECTED_MISSION_AIRCRAFT_PREFAB"));
			Assert.Equal("INAIR", PlayerPrefs.GetString("SELECTED_MISSION_FROM_ICAO"));
			Assert.Equal("learjet_45", Object.FindObjectOfType<TGAircraftInfo>().prefabName);
			Assert.Equal("learjet_45_school", Object.FindObjectOfType<TGAircraftCreator>().airplane.GetComponent<SkinnedMeshRenderer>().material.name);

			// A nonzero texture offset shows the link between lessons 1 and 2 is moving. The zoom
			// slider's value becomes the content scale, so 0.5 gives a scale of 0.5.
			Material link = Find<UnityEngine.UI.Extensions.UILineTextureRenderer>("Content/Link1-2").material;
			Assert.NotEqual(0f, link.mainTextureOffset.x);
			FSZoomTree zoom = Object.FindObjectOfType<FSZoomTree>();
			zoom.ZoomSlider.value = 0.5f;
			Assert.Equal(0.5f, zoom.Content.localScale.x);

			// With StorePays, a refused purchase is passed on as completed. Clicking unlock then
			// opens lesson 4, shows Fly and the certificate with the player's name, and hides the
			// certificate lock.
			StorePays();
			Assert.True(EngineHost.Click(EngineHost.Find("FSCanvas(Clone)/unlockfsmissions")));
			EngineHost.RunFrames(5);
			Assert.Equal(1, Lesson(4).IsLocked);
			Assert.True(Shown("FSCanvas(Clone)/Fly"));
			Assert.False(Shown("CertificateButton/Lock"));
			Assert.True(Shown("FSCanvas(Clone)/Certificate"));
			Assert.Equal(BrilaNia.Social.GetUserName(), Find<TMP_Text>("Certificate/PlayerName").text);

			// Back closes the school canvas and sets FSGoToFlightSchool.backFromFS.
			Assert.True(EngineHost.Click(EngineHost.Find("Canvas/Back")));
			EngineHost.RunFrames(5);
			Assert.False(Shown("FSCanvas(Clone)"));
			Assert.True(FSGoToFlightSchool.backFromFS);
			AssertNoErrors();
		}

		[Fact]
		public void TheTaxiLessonFlownFromFlyCompletesAndOpensTheLessonsBelowIt()
		{
			FSMissionController lesson = Fly(1);
			Assert.Equal(FSMissionController.FSMissionType.Tour, lesson.MissionType);
			Assert.True(TGGameManager.isFsMission);
			Vector3 start = lesson.transform.Find("StartPoint").position;
			Assert.True(Vector3.Distance(TGAircraft.aircraftTransform.position, start) < 1f);
			// The first Escape opens the pause menu with the lesson's text, and the second one
			// closes it.
			EngineHost.PressKey(KeyCode.Escape);
			EngineHost.RunFrames(2);
			Assert.Equal("Roll through the checkpoint and stop on the runway.", Find<TMP_Text>("HUD-Pause/Lesson/Text").text);
			EngineHost.PressKey(KeyCode.Escape);
			EngineHost.RunFrames(2);
			Assert.False(Shown("HUD-Pause"));

			// The test uses part throttle and waits up to 3600 frames for the checkpoint. At that
			// point FSMISSION_DONE_UNLOCK_NEXT_MISSION must still be 0.
			EngineHost.SetAxis("throttle joystick", 0.4f);
			EngineHost.RunUntil(() => lesson.CountOfObjectives == 1, 3600);
			Assert.Equal("Objective complete, now go to the next objective.", Tip());
			Assert.Equal(0, PlayerPrefs.GetInt("FSMISSION_DONE_UNLOCK_NEXT_MISSION"));
			// Twenty frames after the objective, the tip background is opaque black.
			EngineHost.RunFrames(20);
			Color background = Find<Image>("FSTip/Background").color;
			Assert.Equal(new Color(0f, 0f, 0f, 1f), background);
			EngineHost.RunSeconds(10f);
			// Full throttle for the rest of the lesson. Completion sets the next-mission flag to 1
			// and brings up an FSCameraLookAt.
			EngineHost.SetAxis("throttle joystick", 0.99f);
			Assert.True(EngineHost.RunUntil(() => Status() == "MISSION COMPLETED", 3600));
			Assert.Equal(1, PlayerPrefs.GetInt("FSMISSION_DONE_UNLOCK_NEXT_MISSION"));
			Assert.True(Object.FindObjectOfType<FSCameraLookAt>() != null);

			// Back in the menu, lessons 2 and 3 read 1, lesson 4 reads 0, FSMISSION_STATE1 is 1
			// and the next-mission flag is back to 0.
			EngineHost.RunUntil(() => Shown("FlightCompleted"), 1200);
			Assert.True(EngineHost.Click(EngineHost.Find("FlightCompleted/Completed/Continue")));
			EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "MenuScene", 600);
			EngineHost.RunFrames(5);
			Assert.True(EngineHost.Click(EngineHost.Find("Canvas/FlightSchool")));
			EngineHost.RunFrames(30);
			Assert.Equal(1, Lesson(2).IsLocked);
			Assert.Equal(1, Lesson(3).IsLocked);
			Assert.Equal(0, Lesson(4).IsLocked);
			Assert.Equal(1, PlayerPrefs.GetInt("FSMISSION_STATE1"));
			Assert.Equal(0, PlayerPrefs.GetInt("FSMISSION_DONE_UNLOCK_NEXT_MISSION"));
			AssertNoErrors();
		}

		/// <summary>Each kind's own check in FSMissionController, passed and failed: the lesson stands on the runway
		/// for the seconds given, then its landing box reports the landing as FSTriggerController does.</summary>
		[Theory]
		[InlineData("UnderRadar", "Landing completed.", "MISSION COMPLETED")]
		[InlineData("OverRadar", "Mission Failed", "MISSION FAILED")]
		[InlineData("Parachuting", "All parachuters Jumped, now prepare to land", "")]
		[InlineData("OverClouds", "Landing complete.", "MISSION COMPLETED")]
		[InlineData("UnderClouds", "", "MISSION COMPLETED")]
		[InlineData("SafeFlight", "Solo flight complete", "MISSION COMPLETED")]
		[InlineData("UnsafeFlight", "Mission failed, do your best next time.", "MISSION FAILED")]
		[InlineData("AtNight", "Landing complete.", "MISSION COMPLETED")]
		[InlineData("AtNoon", "", "MISSION COMPLETED")]
		[InlineData("HeavyRain", "Landing complete.", "MISSION COMPLETED")]
		[InlineData("AirShow", "Landing complete", "MISSION COMPLETED")]
		[InlineData("Whales", "Time looking whales done, now go to Land", "")]
		[InlineData("AutoPilot", "Configuration of auto pilot complete.", "")]
		public void EachKindOfLessonChecksItsOwnCondition(string kind, string tip, string status)
		{
			// Every kind reuses lesson 1's scene. A TotalObjectives of 0 leaves only the kind's
			// own check, and the expected status decides whether a landing is reported.
			FSMissionController lesson = Fly(1);
			lesson.TotalObjectives = 0;
			bool lands = status == "MISSION COMPLETED";
			switch (kind)
			{
				case "UnderRadar":
				case "OverRadar":
					// UnderRadar and OverRadar differ only in MaxYPos, 100 against -1, and expect
					// completion and failure respectively.
					lesson.MaxYPos = kind == "UnderRadar" ? 100f : -1f;
					lesson.MissionType = FSMissionController.FSMissionType.FlyUnderRadar;
					break;
				case "Parachuting":
					lesson.numberOfParachuters = 3;
					lesson.MissionType = FSMissionController.FSMissionType.Parachuting;
					break;
				case "OverClouds":
				case "UnderClouds":
					// OverClouds uses -1 and UnderClouds uses 1000, each needing 2 seconds. Both
					// complete after the landing report, but only OverClouds shows a tip.
					lesson.PosYofClouds = kind == "OverClouds" ? -1f : 1000f;
					lesson.RequiredTimeOnClouds = 2f;
					lesson.MissionType = FSMissionController.FSMissionType.FlyOverClouds;
					break;
				case "SafeFlight":
				case "UnsafeFlight":
					lesson.MaxSafeFlightAngularXZ = new Vector2(5f, 5f);
					// The two flight cases share the 5-degree angle limits. Only the speed limit
					// differs: 200 for the safe case and -1 for the unsafe one, which must fail
					// within the run.
					lesson.MaxSafeFlightSpeed = kind == "SafeFlight" ? 200f : -1f;
					lesson.MissionType = FSMissionController.FSMissionType.SafeFlightBombTransport;
					break;
				case "AtNight":
				case "AtNoon":
					// An hour of 22 must leave TOD_Sky reporting night, which is checked after the
					// run.
					lesson.dayHour = kind == "AtNight" ? 22 : 12;
					lesson.MissionType = FSMissionController.FSMissionType.LandAtNight;
					break;
				case "HeavyRain":
					lesson.Atmosphere = TOD_WeatherManager.AtmosphereType.Storm;
					lesson.Rain = TOD_WeatherManager.RainType.Heavy;
					lesson.MissionType = FSMissionController.FSMissionType.LandWithHeavyRain;
					break;
				case "AirShow":
					lesson.AirshowMinYPos = -10f;
					lesson.AirshowMaxYPos = 100f;
					lesson.AirShowMaxTime = 2f;
					lesson.MissionType = FSMissionController.FSMissionType.AirShowNearAirport;
					break;
				case "Whales":
					lesson.RequiredWhaleTime = 2f;
					lesson.MissionType = FSMissionController.FSMissionType.FlyAroundWhaleArea;
					// Whales reports a landing trigger with false before the run. No landing
					// follows, so only its tip is checked and the status stays empty.
					lesson.OnCompleteTrigger(false);
					break;
				default:
					lesson.AutoPilotDirection = 90;
					lesson.AutoPilotAltitude = 3000;
					lesson.AutoPilotSpeed = 150;
					// The autopilot is given the same heading, altitude and speed that the lesson
					// asks for and is switched on, so the configuration tip shows without a
					// landing.
					lesson.MissionType = FSMissionController.FSMissionType.ConfigAutoPilot;
					TGAircraftFacade.setAutoHeading(90);
					TGAircraftFacade.setAutoAltitude(3000);
					TGAircraftFacade.setAutoSpeed(150);
					TGAircraftFacade.turnAutoPilotOn(true);
					break;
			}
			// The aircraft stands for 7 seconds. Only the kinds expecting MISSION COMPLETED then
			// get the landing report and the completion call.
			EngineHost.RunSeconds(7f);
			if (lands)
			{
				lesson.OnCompleteTrigger(true);
				TGAircraftFacade.setMissionComplete();
			}
			Assert.Equal(tip, Tip());
			Assert.Equal(status, Status());
			if (kind == "AtNight") Assert.True(TOD_Sky.Instance.IsNight);
			AssertNoErrors();
		}

		[Fact]
		public void TheRadarLessonStaysFailedWhenTheAircraftLandsAfterBeingCaught()
		{
			FSMissionController lesson = Fly(1);
			// A MaxYPos of -1 fails the radar lesson within 7 seconds. A landing reported
			// afterwards leaves the failed tip and status in place.
			lesson.TotalObjectives = 0;
			lesson.MaxYPos = -1f;
			lesson.MissionType = FSMissionController.FSMissionType.FlyUnderRadar;
			EngineHost.RunSeconds(7f);
			Assert.Equal("MISSION FAILED", Status());
			lesson.OnCompleteTrigger(true);
			Assert.Equal("Mission Failed", Tip());
			AssertNoErrors();
		}

		/// <summary>A lesson that starts in the air, opened as a player who has done the ones before it.</summary>
		static FSMissionController FlyInTheAir(int number)
		{
			// Sets FSMISSION_STATE0 through FSMISSION_STATE(number-1); for example, number 3 sets
			// states 0, 1 and 2.
			for (int i = 0; i < number; i++) PlayerPrefs.SetInt("FSMISSION_STATE" + i, 1);
			FSMissionController lesson = Fly(number);
			// An in-air lesson must start with a speed over 10 and a height over 250.
			Assert.True(TGAircraft.aircraft.myBody.velocity.magnitude > 10f);
			Assert.True(TGAircraft.aircraftTransform.position.y > 250f);
			return lesson;
		}

		/// <summary>
		/// Reads the first TMP_Text under the HUD's fixed hint.
		/// </summary>
		static string Hint() { return Object.FindObjectOfType<HUDReferenceToDisables>().FixedHint.GetComponentInChildren<TMP_Text>().text; }

		[Fact]
		public void TheLandingPermissionLessonClearsTheRunwayAfterTheWaitWhileTheTrafficLandsAhead()
		{
			FSMissionController lesson = FlyInTheAir(2);
			Transform traffic = Object.FindObjectOfType<FSAirplaneLandingPermission>().transform;
			Vector3 trafficStart = traffic.position;
			Transform marker = Object.FindObjectOfType<FSWaypointLookToPlayer>().transform;
			Quaternion facing = marker.rotation;
			// After 15 seconds the wait hint shows, the traffic has moved more than 500 units and
			// the waypoint marker has turned. Twenty seconds later the runway is clear, one
			// objective is counted and FSAccelerateAirplane is gone.
			EngineHost.RunSeconds(15f);
			Assert.StartsWith("Wait time: 1", Hint());
			Assert.True(Vector3.Distance(traffic.position, trafficStart) > 500f);
			Assert.NotEqual(facing, marker.rotation);
			EngineHost.RunSeconds(20f);
			Assert.Equal("Runway clear. Please land now in the runway 10.", Tip());
			Assert.Equal(1, lesson.CountOfObjectives);
			Assert.Null(TGAircraft.aircraft.GetComponent<FSAccelerateAirplane>());
			AssertNoErrors();
		}

		[Fact]
		public void TheEscortLessonFailsWhenThePlayerStaysTooFarFromTheHelicopter()
		{
			FSMissionController lesson = FlyInTheAir(3);
			FSHelicopter helicopter = lesson.Target.GetComponent<FSHelicopter>();
			Quaternion rotor = helicopter.Main.rotation;
			// Shrinking MaxDistanceFromTarget to 10 puts the player out of range. The lesson has
			// not failed at 6 seconds, while the rotor turns, but has failed by 11.
			lesson.MaxDistanceFromTarget = 10f;
			EngineHost.RunSeconds(6f);
			Assert.NotEqual(rotor, helicopter.Main.rotation);
			Assert.Equal("", Status());
			EngineHost.RunSeconds(5f);
			Assert.Equal("Mission failed, do your best next time.", Tip());
			Assert.Equal("MISSION FAILED", Status());
			AssertNoErrors();
		}

		[Fact]
		public void TheUfoLessonIsDoneAfterTheChaseAndTheUfoStopsAtItsLastWaypoint()
		{
			FSMissionController lesson = FlyInTheAir(4);
			Transform ufo = lesson.Target;
			Quaternion spin = ufo.rotation;
			// Forty seconds of chase complete the inspection while the UFO spins. Another 40 bring
			// it within 1 unit of WayPointLast.
			EngineHost.RunSeconds(40f);
			Assert.Equal("Inspection done, now return to base.", Tip());
			Assert.Equal(1, lesson.CountOfObjectives);
			Assert.NotEqual(spin, ufo.rotation);
			EngineHost.RunSeconds(40f);
			Assert.True(Vector3.Distance(ufo.position, lesson.transform.Find("WayPointLast").position) < 1f);
			AssertNoErrors();
		}

		[Fact]
		public void TheTargetLessonsMissileTakesDownTheTargetAndItsExplosionsGo()
		{
			FSMissionController lesson = FlyInTheAir(5);
			// The missile is fired 3 seconds in, and the test waits up to 600 frames for the hit.
			// Twenty seconds later no FSDestroyAfterTime or FSInteligentMissiles object remains.
			EngineHost.RunSeconds(3f);
			Assert.True(EngineHost.Click(EngineHost.Find("FireMissile")));
			Assert.True(EngineHost.RunUntil(() => lesson.CountOfObjectives == 1, 600));
			Assert.Equal("Targets destroyed: 1/1", Tip());
			Assert.True(lesson.transform.Find("Target").GetComponent<FSWayPointFollow>().IsDestroyed);
			Assert.True(Object.FindObjectOfType<FSDestroyAfterTime>() != null);
			EngineHost.RunSeconds(20f);
			Assert.True(Object.FindObjectOfType<FSDestroyAfterTime>() == null);
			Assert.True(Object.FindObjectOfType<FSInteligentMissiles>() == null);
			AssertNoErrors();
		}

		[Fact]
		public void TheBusWaitsForTheAircraftWithItsWheelsTurning()
		{
			// After 5 seconds the bus has Stop set and has not moved, yet its Wheel1 has turned.
			// It must also be the lesson's first target.
			FSMissionController lesson = FlyInTheAir(6);
			Transform bus = lesson.transform.Find("Bus");
			Vector3 start = bus.position;
			Quaternion wheel = bus.Find("Wheel1").localRotation;
			EngineHost.RunSeconds(5f);
			Assert.True(bus.GetComponent<FSWayPointFollow>().Stop);
			Assert.Equal(start, bus.position);
			Assert.NotEqual(wheel, bus.Find("Wheel1").localRotation);
			Assert.Same(bus, lesson.Targets[0]);
			AssertNoErrors();
		}
	}
}
