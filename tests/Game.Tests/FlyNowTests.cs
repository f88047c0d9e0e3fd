/*
 * Runs the menu's aircraft picker and the Fly now button through to GameScene. Clicking a family
 * fills the types and liveries lists, whose child names Names reads. Each choice is written to
 * PlayerPrefs and swaps the preview held in AirplanesTypeButton.airplaneInstance, which Preview
 * reads. FlyNow clicks the button and waits for GameScene. AssertFlightStarted then checks the
 * aircraft, its runway position and the HUD pieces. Purchase attempts are counted through
 * Unibiller.onPurchaseFailed, so a test can tell whether a click tried to buy.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>Jobs 4, 5, 7 and 14: a family's types and a type's liveries in the menu, then Fly now starts that flight.</summary>
	public class FlyNowTests : EngineTest
	{
		const string Types = "Canvas/AirplanesTypes/Scroll/Viewport/Content", Liveries = "Canvas/Liveries/Scroll/Viewport/Content";

		static string[] Names(string path)
		{
			Transform t = EngineHost.Find(path).transform;
			// Child order is hierarchy order, so comparing against these arrays also checks list
			// order.
			return Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).name).ToArray();
		}

		static TGAircraftCreator Preview()
		{
			return AirplanesTypeButton.airplaneInstance.GetComponent<TGAircraftCreator>();
		}

		static void ClickAndWait(string path)
		{
			Assert.True(EngineHost.Click(EngineHost.Find(path)), "nothing to click at " + path);
			// One second after each click lets the menu rebuild its lists and the preview.
			EngineHost.RunSeconds(1f);
		}

		[Fact]
		public void AFamilyListsItsTypesAndTheChosenTypeIsPreviewedInTheShowcase()
		{
			OpenMenu();
			int purchases = 0;
			// Counts purchase attempts; choosing families here must make none.
			Unibiller.onPurchaseFailed += failed => purchases++;
			ClickAndWait("Canvas/Families/cezna172");
			Assert.Equal(new[] { "cessna172", "utilityhelicopter" }, Names(Types));
			Assert.Equal("Cessna\n172", Find<TMP_Text>(Types + "/cessna172/Name").text);
			Assert.True(Find<Toggle>(Types + "/cessna172").isOn);
			Assert.Equal("cessna172", PlayerPrefs.GetString("LAST_AIRPLANE_TYPE_SELECTED_cezna172"));
			Assert.Equal("Aircraft/cessna_172", PlayerPrefs.GetString("SELECTED_MISSION_AIRCRAFT_PREFAB"));
			GameObject cessna = AirplanesTypeButton.airplaneInstance;
			Assert.Equal("cessna_172", cessna.GetComponent<TGAircraftInfo>().prefabName);
			Transform target = cessna.transform.Find("target_camera");
			// The showcase must have an enabled camera animation aimed at the new preview's
			// target_camera.
			Assert.Contains(Object.FindObjectOfType<CameraAnimationController>().cameraAnimations, c => c.enabled && c.target == target);

			ClickAndWait("Canvas/Families/arbus320");
			Assert.Equal(new[] { "airbusa320" }, Names(Types));
			Assert.Equal("Aircraft/airbus_320_200", PlayerPrefs.GetString("SELECTED_MISSION_AIRCRAFT_PREFAB"));
			// The cessna preview is destroyed when another family is chosen; Unity's == reports a
			// destroyed object as null.
			Assert.True(cessna == null);
			Assert.Equal("airbus_320_200", AirplanesTypeButton.airplaneInstance.GetComponent<TGAircraftInfo>().prefabName);
			Assert.Equal(0, purchases);
			AssertNoErrors();
		}

		[Fact]
		public void ALiveryTilePaintsThePreviewAndIsKeptForTheFlight()
		{
			OpenMenu();
			ClickAndWait("Canvas/Families/cezna172");
			// The cessna lists three liveries in order, and the first, BLUE, is selected and
			// painted by default.
			Assert.Equal(new[] { "BLUE", "RED", "WHITE" }, Names(Liveries));
			Assert.True(Find<Toggle>(Liveries + "/BLUE").isOn);
			Assert.Equal("DIF_CESSNA_BLUE_airplane", Preview().airplane.GetComponent<SkinnedMeshRenderer>().material.name);

			ClickAndWait(Liveries + "/RED");
			// The choice is saved under a key ending in the prefab name, cessna_172, along with
			// the material paths that the flight loads.
			Assert.Equal("RED", PlayerPrefs.GetString("LAST_AIRPLANE_LIVERY_SELECTED_cessna_172"));
			Assert.Equal("Aircraft/Materials/DIF_CESSNA_RED_airplane", PlayerPrefs.GetString("SELECTED_MISSION_AIRCRAFT_LIVERY_AIRPLANE"));
			Assert.Equal("Aircraft/Materials/DIF_CESSNA_RED_opacity", PlayerPrefs.GetString("SELECTED_MISSION_AIRCRAFT_LIVERY_OPACITY"));
			Assert.Equal("DIF_CESSNA_RED_airplane", Preview().airplane.GetComponent<SkinnedMeshRenderer>().material.name);
			Assert.Equal("DIF_CESSNA_RED_opacity", Preview().opacity.GetComponent<SkinnedMeshRenderer>().material.name);

			ClickAndWait("Canvas/Families/leerjet");
			Assert.Equal(new[] { "GOLD", "WHITE" }, Names(Liveries));
			Assert.Equal("DIF_LEARJET_GOLD_airplane", Preview().airplane.GetComponent<SkinnedMeshRenderer>().material.name);
			// Returning to the cessna family restores RED from that saved key.
			ClickAndWait("Canvas/Families/cezna172");
			Assert.True(Find<Toggle>(Liveries + "/RED").isOn);
			Assert.Equal("Aircraft/Materials/DIF_CESSNA_RED_airplane", PlayerPrefs.GetString("SELECTED_MISSION_AIRCRAFT_LIVERY_AIRPLANE"));
			AssertNoErrors();
		}

		static void FlyNow()
		{
			Assert.True(EngineHost.Click(EngineHost.Find("Canvas/FlyNow")));
			// The menu music stops as soon as Fly now is clicked, before the scene changes.
			Assert.False(Object.FindObjectOfType<TGMenuBackgroundMusic>().GetComponent<AudioSource>().isPlaying);
			EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "GameScene", 600);
			EngineHost.RunFrames(30);
		}

		/// <summary>The aircraft stands on the departure threshold, facing down the runway, in the chosen livery,
		/// with the HUD, the landing helper on the destination's threshold, the minimap and the GPS map up.</summary>
		static void AssertFlightStarted(string prefab, string livery, string from, string runway, string to)
		{
			Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
			Assert.Equal(prefab, TGAircraft.aircraft.GetComponent<TGAircraftInfo>().prefabName);
			AirportData airport = GameObject.Find(from).GetComponent<AirportData>();
			// Threshold names follow Runway_, then the airport code, the runway number and
			// _Threshold. For example, TNCM and 10 give Runway_TNCM_10_Threshold, whose index
			// selects the stored position.
			int i = System.Array.IndexOf(airport.Names, "Runway_" + from + "_" + runway + "_Threshold");
			// The aircraft position plus TGGameManager's worldOffset is compared with the
			// airport's stored position, within 5 units.
			Assert.True(Vector3.Distance(TGAircraft.aircraftTransform.position + TGGameManager.Instance.worldOffset, airport.Positions[i]) < 5f);
			Assert.Equal(livery, TGAircraft.aircraft.aircraftCreator.airplane.GetComponent<SkinnedMeshRenderer>().material.name);
			Assert.NotNull(Object.FindObjectOfType<HUDInfos>());
			Assert.Equal(to, TGAircraftFacade.missionEndingAirport);
			Assert.Equal("DESTINATIONAIRPORT", GameObject.Find(to).tag);
			Assert.NotNull(Object.FindObjectOfType<TGMinimapController>());
			GPSMissionsManager gps = EngineHost.Find("Layout/HUD-Pause").GetComponentInChildren<GPSMissionsManager>(true);
			Assert.Equal(TGGameManager.selectedMission, gps.selectedMission);
			// The GPS map in the pause layout holds the selected mission and hides its save-route
			// button.
			Assert.False(gps.saveRouteButton.gameObject.activeSelf);
		}

		[Fact]
		public void FlyNowStartsTheChosenTypeAndLiveryOnTheMissionsDepartureRunway()
		{
			OpenMenu();
			int purchases = 0;
			Unibiller.onPurchaseFailed += failed => purchases++;
			ClickAndWait("Canvas/Families/arbus320");
			// Fly now on the airbus family makes one purchase attempt and stays in MenuScene.
			ClickAndWait("Canvas/FlyNow");
			Assert.Equal(1, purchases);
			Assert.Equal("MenuScene", SceneManager.GetActiveScene().name);

			ClickAndWait("Canvas/Families/cezna172");
			ClickAndWait(Liveries + "/RED");
			Assert.True(Find<Toggle>("Canvas/Missions/Content/mission_cezna172_1").isOn);
			FlyNow();
			Transform intro = TGAircraft.aircraft.cameraManager.transform;
			// The intro camera starts more than 10 units away and is closer after 3 seconds.
			float far = intro.localPosition.magnitude;
			EngineHost.RunSeconds(3f);
			Assert.True(far > 10f && intro.localPosition.magnitude < far);
			// The -1 defaults tell a missing key apart from a stored 0.
			Assert.Equal(0, PlayerPrefs.GetInt("IS_NEW_GAME", -1));
			Assert.Equal(0, PlayerPrefs.GetInt("IsFSMission", -1));
			AssertFlightStarted("cessna_172", "DIF_CESSNA_RED_airplane", "TNCM", "10", "TFFG");
			AssertNoErrors();

			// The second leerjet mission is unlocked before Relaunch, which keeps PlayerPrefs but
			// resets the engine and the statics.
			PlayerPrefs.SetInt("MISSION_UNLOCKED_leerjet_2", 1);
			Relaunch();
			EngineHost.RunFrames(5);
			ClickAndWait("Canvas/Families/leerjet");
			ClickAndWait("Canvas/Missions/Content/mission_leerjet_2");
			FlyNow();
			AssertFlightStarted("learjet_45", "DIF_LEARJET_GOLD_airplane", "KLAS", "01R", "KHND");
			// Puts every logged error into the failure message.
			Assert.True(EngineHost.Errors.Count == 0, string.Join("\n", EngineHost.Errors));
		}

		[Fact]
		public void InThePremiumEditionEveryFamilyHasATypeAndAMissionAndTheWWIIFighterFliesWithItsKindsHandling()
		{
			// Edition reruns TGInApps' static initializer with Premium set, so INAPPS is rebuilt
			// before the menu opens.
			Edition(TGBuildType.Premium);
			OpenMenu();
			// Every catalogue entry whose customData marks it as an airplane must list at least
			// one type and its first mission.
			foreach (TGInAppPurchase family in TGInApps.INAPPS.Where(inapp => inapp.customData != null && inapp.customData.airplane))
			{
				ClickAndWait("Canvas/Families/" + family.bundle);
				Assert.NotEmpty(Names(Types));
				Assert.Contains("mission_" + family.bundle + "_1", Names("Canvas/Missions/Content"));
			}
			ClickAndWait("Canvas/Families/ww2fighters");
			Assert.Equal(new[] { "wwiifighter" }, Names(Types));
			// The prefab is loaded for comparison with the flown aircraft. Engine power must be
			// 1.5 times the prefab's, pitch 2.5 times and roll 2 times, with input tilts of 1/2.5
			// and 1/1.7.
			TGAircraft prefab = Resources.Load<GameObject>("Aircraft/ww2_fighter").GetComponent<TGAircraft>();
			FlyNow();
			AssertFlightStarted("ww2_fighter", "DIF_WW2_WHITE_airplane", "TNCM", "10", "TQPF");
			TGAircraft aircraft = TGAircraft.aircraft;
			Assert.Equal(TGAircraftFacade.AircraftPadrao.WW2, TGAircraftFacade.aircraftType);
			Assert.Equal(prefab.m_MaxEnginePower * 1.5f, aircraft.m_MaxEnginePower, 3);
			Assert.Equal(prefab.m_PitchEffect * 2.5f, aircraft.m_PitchEffect, 3);
			Assert.Equal(prefab.m_RollEffect * 2f, aircraft.m_RollEffect, 3);
			Assert.Equal(1f / 2.5f, TGInputsManager.verticalTilt, 5);
			Assert.Equal(1f / 1.7f, TGInputsManager.horizontalTilt, 5);
			AssertNoErrors();
		}

		/// <summary>A saved mission whose runway numbers name none of its airports' runways.</summary>
		[Fact]
		public void AMissionWhoseRunwaysMatchNoneOfItsAirportsStartsAndEndsOnOneOfTheirRunways()
		{
			OpenMenu();
			ClickAndWait("Canvas/Families/cezna172");
			// These runway numbers match none of the airports' runways. The aircraft must still
			// start at one of TNCM's positions, and the landing helper must use one of TFFG's.
			PlayerPrefs.SetString("SELECTED_MISSION_FROM_RUNWAY_NUMBER", "09");
			PlayerPrefs.SetString("SELECTED_MISSION_TO_RUNWAY_NUMBER", "27");
			FlyNow();
			Assert.NotNull(TGAircraft.aircraft);
			Assert.NotNull(Object.FindObjectOfType<HUDInfos>());
			Vector3 at = TGAircraft.aircraftTransform.position + TGGameManager.Instance.worldOffset;
			Assert.Contains(GameObject.Find("TNCM").GetComponent<AirportData>().Positions, p => Vector3.Distance(at, p) < 5f);
			Assert.Contains(Object.FindObjectOfType<TGLandingHelper>().thresholdLandingPosition, GameObject.Find("TFFG").GetComponent<AirportData>().Positions);
			// Only errors starting with "Exception: " fail this test.
			Assert.DoesNotContain(EngineHost.Errors, e => e.StartsWith("Exception: "));
		}

		/// <summary>How the head movement turns the showcase camera in one frame (about x and z; the turn
		/// around the preview is about y).</summary>
		static Vector2 HeadTurn(Transform camera)
		{
			// Mathf.DeltaAngle gives the signed shortest turn, so crossing 0 and 360 reads as a
			// small change; for example, 359 to 1 gives +2.
			Vector3 before = camera.localEulerAngles;
			EngineHost.Frame();
			Vector3 after = camera.localEulerAngles;
			return new Vector2(Mathf.DeltaAngle(before.x, after.x), Mathf.DeltaAngle(before.z, after.z));
		}

		[Fact]
		public void TheShowcaseCameraTurnsAroundThePreviewAndItsHeadMovementChangesWay()
		{
			OpenMenu();
			Transform camera = Object.FindObjectOfType<RotateCamAround>().transform;
			float yaw = camera.eulerAngles.y;
			Vector2 first = HeadTurn(camera);
			EngineHost.RunSeconds(7f);
			// After 7 seconds the yaw has moved more than 5 degrees. The one-frame head turn must
			// also differ from the first one by more than 1e-4.
			Assert.True(Mathf.Abs(Mathf.DeltaAngle(yaw, camera.eulerAngles.y)) > 5f);
			Assert.True(Vector2.Distance(first, HeadTurn(camera)) > 1e-4f);
			// The cloud image's UV rectangle must have scrolled away from an x of 0.
			Assert.NotEqual(0f, Find<RawImage>("Canvas/Clouds").uvRect.x);
			AssertNoErrors();
		}
	}
}
