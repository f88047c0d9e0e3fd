/*
 * Runs one flight-simulator mission, chosen by MissionType. Start places the aircraft at the child
 * named "StartPoint" and gathers the "WayPoint" children. It then sets up the HUD, engines and
 * guide arrow for that mission, and after a short delay applies the sky hour and weather and hides
 * later waypoints. Triggers report progress through OnCompleteTrigger, which moves the active
 * waypoint and landing marker forward and counts objectives. Update runs the per-frame checks that
 * some mission types need: timers, altitude bands, attitude limits and distance samples. These
 * checks share CountOfObjectives, LockTextMsg and the hint text.
 */
using UnityEngine;
using System.Collections;
using TMPro;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Most fields belong to a single mission type and are read only in that type's branch of Start,
/// OnCompleteTrigger or Update.
/// </summary>
public class FSMissionController : MonoBehaviour {

	public int dayHour = 12; //0 = midnight, 6 = sunrise, 12 = noon, 18 = sunset
	/// <summary>
	/// A type with no case in a given switch gets nothing from that switch apart from the shared
	/// waypoint advance.
	/// </summary>
	public enum FSMissionType {Tour, StartEngineAndTakeOff, TourAndLand, PerformLanding, SoloFlight, LandAtNight, LandWithHeavyRain, DoAirplaneStallAndRecoverControll, ConfigAutoPilot, FlyUnderRadar, FlyOverClouds, TouchAndGo, TakeoffAndLandInSomeAirports, Parachuting, TransportSupplies, FlyAroundWhaleArea, FlyAndSearchForAnimals, FlyAroundAirportWaitingForLandPermission, PerformLandWithBreakMotor, SearchForShipwreckedAndThrowSupplies, SearchForCrashedPlane, AirShowNearAirport, SafeFlightBombTransport, PulverizeFarm, EscortAirplaneToAirport, FollowUFO, TakeDownFlyingTarget, TakeDownGroundTarget, LandOnMovingBus, AvoidBalloonsDuringFlight}; 
	public FSMissionType MissionType;

	/// <summary>
	/// Rebuilt in Start only when an FSTriggerController child exists. Start reads the last entry,
	/// so the list must hold at least one waypoint by then.
	/// </summary>
	[HideInInspector]
	public List<Transform> WayPoint;
	/// <summary>
	/// Found by child name in Start and dereferenced at once, so every mission object needs a child
	/// called "StartPoint".
	/// </summary>
	Transform StartPos;
	/// <summary>
	/// Guide whose toLook is repointed at the current waypoint, follower target or final waypoint
	/// as the mission progresses.
	/// </summary>
	SetaPointToMission setaPoint;
	/// <summary>
	/// Set only when trigger children were found. When false, OnCompleteTrigger never advances
	/// CurrentWay.
	/// </summary>
	bool UpdateSetaAfterTrigger;


	[HideInInspector]
	public int CurrentWay;
	public TOD_WeatherManager.AtmosphereType Atmosphere;
	public TOD_WeatherManager.CloudType Cloud;
	public TOD_WeatherManager.RainType Rain;
	public TGLandingHelper tglandingH;

	TextMeshProUGUI HintText;
	GameObject HintObj;
	[HideInInspector]
	public bool AllowHelpMessage = false;

	[Header("Multiple Objects Mission")]
	public int TotalObjectives;
	public int CountOfObjectives;
	/// <summary>
	/// One-shot guard for tip text, shared by all missions. TouchAndGo and FollowUFO also use it as
	/// a "phase done" latch that stops their Update checks.
	/// </summary>
	bool LockTextMsg;
	bool EngineOn;

	//Stall Mission
	float StallCount;
	bool StallOK;

	//Safe Flight Mission
	[Header("Safe Flight Mission")]
	public Vector2 MaxSafeFlightAngularXZ = Vector2.zero;

	//Under Radar Mission
	[Header("Under Radar Mission")]
	public float MaxYPos;
	public float MaxTimeOutOfYPos = 5f;
	bool UnderRadar = true;
	float CountOutOfY;

	//Over Clouds Mission
	[Header("Over Clouds Mission")]
	public float PosYofClouds;
	public float RequiredTimeOnClouds;
	bool CloudsComplete;
	float OnCloudsCount;

	//Touch And Go
	const float TouchAndGoMaxTime = 3f;
	float TouchAndGoTime;
	bool TouchAndGo;
	bool CanCheckGd;

	//Auto Pilot Mission
	[Header("Auto Pilot Mission")]
	public int AutoPilotDirection;
	public int AutoPilotAltitude;
	public int AutoPilotSpeed;
	bool AutoPilotComplete;

	//Safe Flight
	public float MaxSafeFlightSpeed;
	bool SafeFlightTestOfFail;

	//Permission To Landing
	[Header("Permission To Land")]
	public float TimeToLiberateLanding = 30f;
	float TimePermissionCount;
	bool LandingPermission;

	//Air Show Mission
	[Header("Air Show Mission")]
	public float AirShowMaxTime;
	float AirShowCount;
	public float AirshowMaxYPos;
	public float AirshowMinYPos;
	bool AirShowComplete;

	//Target of Escort Mission
	[Header("Target of Escort Mission And UFO")]
	public Transform Target;
	public float MaxDistanceFromTarget;
	/// <summary>
	/// Seconds between distance samples in the escort and UFO checks.
	/// </summary>
	const float DistanceCalculateInterval = 3f;
	float TargetDistCount;
	/// <summary>
	/// Counts samples taken while out of range. It is never reset, so strikes add up across the
	/// whole flight rather than needing to be consecutive.
	/// </summary>
	int ChancesToRecoverPlaneDist;
	public int MaxChancesToRecoverPlaneDist = 3;
	bool ObjectFollowCorrectly = true;
	bool StartUfoChase;
	float ChasingTime;
	/// <summary>
	/// Seconds of in-range chasing needed. Each in-range sample adds DistanceCalculateInterval to
	/// ChasingTime.
	/// </summary>
	public float MaxChasingTime = 35;

	/// <summary>
	/// Filled in Start with direct children that carry FSWayPointFollow. This is used for the
	/// moving bus, escort, UFO and target missions.
	/// </summary>
	public List<Transform> Targets = new List<Transform> ();

	//Time Looking Whales
	[Header("Time Looking Whales")]
	public float RequiredWhaleTime;
	float WhaleTimer;
	bool WhaleComplete;

	//Parachute Mission
	[Header("Parachute Mission")]
	public int numberOfParachuters;
	int JumpersCount;
	public float IntervalOfJumps = 1f;
	float ParachuteTimer;

	/// <summary>
	/// Signed pitch and roll, in the range -180 to 180, used by the safe-flight check.
	/// </summary>
	float Xrot;
	float Zrot;

	/// <summary>
	/// Prefab spawned on engine 0 for the broken-engine mission.
	/// </summary>
	public GameObject EngineFlames;

	/// <summary>
	/// When set, Start pushes the throttle slider to full and adds FSAccelerateAirplane to the
	/// aircraft.
	/// </summary>
	public bool AccelerateAirplaneOnAir;

	/// <summary>
	/// Runs asynchronously. The aircraft is moved to whatever WayPoint[CurrentWay] is about 4.9 s
	/// after this call, so a later change to CurrentWay takes effect.
	/// </summary>
	public void TeleportToNextWayPoint(){
		StartCoroutine (FadeInOut ());
	}

	/// <summary>
	/// Timeline: 1 s wait, fade in, 3.9 s wait, teleport, 0.1 s wait, fade out, 1 s wait, then the
	/// tip — about 6 s in total.
	/// </summary>
	IEnumerator FadeInOut(){
	    yield return new WaitForSeconds(1f);
		HUDFadeOut.fadeIn (false);
        yield return new WaitForSeconds(3.9f);
        // Velocities are cleared before the move so the rigidbody does not carry its old momentum
        // into the new position.
        TGAircraft.aircraft.myBody.velocity = Vector3.zero;
        TGAircraft.aircraft.myBody.angularVelocity = Vector3.zero;
        TGAircraft.aircraftTransform.position = WayPoint[CurrentWay].position;
		TGAircraft.aircraftTransform.rotation = WayPoint [CurrentWay].rotation;
		yield return new WaitForSeconds (0.1f);
		HUDFadeOut.fadeOut (false);
		yield return new WaitForSeconds (1f);
		FSHudTip.FSsetText ("Now continue to the next airport.");
	}

	// Use this for initialization
	void Start () {
		// Registers this controller with the facade so other code can reach the running mission.
		TGAircraftFacade.fsM = this;
		// The parent change keeps the world pose, and then localPosition zero snaps the mission
		// onto the world transform's origin.
		transform.SetParent (TGGameManager.Instance.worldTransform, true);
		transform.localPosition = Vector3.zero;

		StartPos = transform.Find ("StartPoint");
		Vector3 SpPos = StartPos.position;
		// Spawns the aircraft 0.1 units above the StartPoint marker.
		SpPos.y += .1f;
		TGAircraft.aircraftTransform.position = SpPos;
		TGAircraft.aircraftTransform.rotation = StartPos.rotation;
		setaPoint = FindObjectOfType<SetaPointToMission> ();

		TGMissionCompleteCheck mcc = FindObjectOfType<TGMissionCompleteCheck> ();
		mcc.enabled = false; //use to disable the auto mission complete function
	
		// HintObj is the parent panel of the fixed hint text and is switched on by missions that
		// show live values.
		HintText = FindObjectOfType<HUDReferenceToDisables>().FixedHint.GetComponentInChildren<TextMeshProUGUI> ();
		HintObj = HintText.transform.parent.gameObject;

		//WayPoint
		if (this.GetComponentInChildren<FSTriggerController> () != null) {
			WayPoint = new List<Transform> ();
			for (int i = 0; i < transform.childCount; i++) {
				if(transform.GetChild(i).name.StartsWith("WayPoint")){
					WayPoint.Add (transform.GetChild (i));
				}
			}
			if(WayPoint.Count > 0){
				setaPoint.toLook = WayPoint [0];
			}
			UpdateSetaAfterTrigger = true;
		}

		switch (MissionType){
		// Turns every engine off and flips each manual starter toggle off. changeState is called
		// so the starter UI matches the engines.
		case FSMissionType.StartEngineAndTakeOff:
			for (int i = 0; i < TGAircraft.aircraft.engineManager.engines.Length; i++) {
				TGAircraft.aircraft.engineManager.engines [i].isOn = false;
			}
			HUDReferenceToDisables starterHud = FindObjectOfType<HUDReferenceToDisables>();
			for (int i = 0; i < starterHud.engineStarter.manualStarter.Length; i++) {
				starterHud.engineStarter.manualStarter[i].isOn = false;
				starterHud.engineStarter.manualStarter[i].changeState ();
			}
			// The tutorial panel is stretched to fill its parent and moved four sibling places
			// earlier, which makes it draw beneath those siblings.
			GameObject FSHintUI = Instantiate (Resources.Load<GameObject> ("TutorialFSMission"), TGAircraftFacade.hudControls.transform.GetChild (0), false);
			RectTransform FSHintUIrt = FSHintUI.GetComponent<RectTransform> ();
			FSHintUIrt.localScale = Vector3.one;
			FSHintUIrt.anchoredPosition = Vector2.zero;
			FSHintUIrt.sizeDelta = Vector2.zero;
			FSHintUIrt.SetSiblingIndex (FSHintUIrt.GetSiblingIndex () - 4);
			break;
		// The arrow points at the first FSWayPointFollow found in the hierarchy, so at least one
		// must exist under the mission.
		case FSMissionType.LandOnMovingBus:
			for (int i = 0; i < transform.childCount; i++)
			{
				if (transform.GetChild (i).GetComponent<FSWayPointFollow> () != null) {
					Targets.Add (transform.GetChild (i));
				}
			}
			setaPoint.toLook = GetComponentInChildren<FSWayPointFollow>().transform;
			break;
		case FSMissionType.EscortAirplaneToAirport:
		case FSMissionType.FollowUFO:
			HintObj.SetActive (true);
			for (int i = 0; i < transform.childCount; i++)
			{
				if (transform.GetChild (i).GetComponent<FSWayPointFollow> () != null) {
					Targets.Add (transform.GetChild (i));
				}
			}
			setaPoint.toLook = GetComponentInChildren<FSWayPointFollow>().transform;
			break;
		case FSMissionType.PerformLandWithBreakMotor:
			// Flames are parented beside engine 0, turned 180° and shifted one unit along local
			// -X. Only engine 0 and its starter are switched off.
			GameObject EF = Instantiate (EngineFlames, TGAircraft.aircraft.engineManager.engines [0].transform.position, TGAircraft.aircraft.engineManager.engines [0].transform.rotation, TGAircraft.aircraft.engineManager.engines [0].transform.parent);
			EF.transform.Rotate (0, 180, 0, Space.Self);
			EF.transform.Translate (-1, 0, 0, Space.Self);
			TGAircraft.aircraft.engineManager.engines [0].isOn = false;
			HUDReferenceToDisables brokenEngineHud = FindObjectOfType<HUDReferenceToDisables>();
			brokenEngineHud.engineStarter.manualStarter[0].isOn = false;
			brokenEngineHud.engineStarter.manualStarter[0].changeState ();
			break;
		case FSMissionType.FlyAroundAirportWaitingForLandPermission:
			setaPoint.toLook = FindObjectOfType<FSAirplaneLandingPermission> ().transform;
			FSHudTip.FSsetText ("Please fly around the airport waiting for permission to land.");
			HintObj.SetActive (true);
			// Shows the starting counter, e.g. "Wait time: 0s/ 30s" with the default wait time.
			HintText.text = "Wait time: " + TimePermissionCount.ToString ("F0") + "s/ " + TimeToLiberateLanding + "s";
			break;
		case FSMissionType.TakeDownFlyingTarget:
		case FSMissionType.TakeDownGroundTarget:
			// The missile button is enabled only for the two target missions. Targets then supply
			// the objects the arrow cycles through.
			FindObjectOfType<HUDReferenceToDisables>().FireMissileBtn.SetActive(true);
			for (int i = 0; i < transform.childCount; i++)
			{
				if (transform.GetChild (i).GetComponent<FSWayPointFollow> () != null) {
					Targets.Add (transform.GetChild (i));
				}
			}
			setaPoint.toLook = GetComponentInChildren<FSWayPointFollow>().transform;
			break;
		case FSMissionType.ConfigAutoPilot:
			HintObj.SetActive (true);
			HintText.text = "target direction: " + AutoPilotDirection;
			HintText.text += "\ntarget altitude: " + AutoPilotAltitude;
			HintText.text += "\ntarget speed: " + AutoPilotSpeed;
			break;
		case FSMissionType.FlyOverClouds:
			HintObj.SetActive (true);
			HintText.text = "Fly over: " + PosYofClouds + " Altitude";
			break;
		case FSMissionType.FlyUnderRadar:
			HintObj.SetActive (true);
			HintText.text = "Fly under: " + MaxYPos + " Altitude";
			break;
		case FSMissionType.SafeFlightBombTransport:
			HintObj.SetActive (true);
			break;
		}

		// A TGLandingHelper must be in the scene. Its landingMarkers are later indexed with the
		// same index as WayPoint.
		tglandingH = FindObjectOfType<TGLandingHelper> ();
		tglandingH.fsMission = this; //to hide the airpoint markers

		tglandingH.TestWayPointsFsMissions (WayPoint);
		// The reported distance is to the last waypoint, the route's final destination, not to the
		// next checkpoint.
		TGAircraftFacade.setDistanceToAirport (Vector3.Distance (TGAircraft.aircraftTransform.position, WayPoint [(WayPoint.Count - 1)].position));

		if(AccelerateAirplaneOnAir){
			HUDReferenceToDisables hudReferences = FindObjectOfType<HUDReferenceToDisables>();
			hudReferences.hudThrottle.GetComponent<Slider>().value = 1f;
			TGAircraft.aircraft.gameObject.AddComponent<FSAccelerateAirplane> ();
		}

		// Weather and waypoint hiding are deferred; see DelayToDisableWayPoints.
		StartCoroutine (DelayToDisableWayPoints ());
	}
	/// <summary>
	/// Waits 2 s and then to the end of a frame before applying the hour, atmosphere, clouds and
	/// rain. It keeps waypoint 0 and "WayPointLast" active and hides all other waypoints. For
	/// example, with WayPoint1, WayPoint2, WayPoint3 and WayPointLast, indexes 0 and 3 stay
	/// visible. Every landing marker except the first is hidden. If follow targets exist, the last
	/// marker is turned back on.
	/// </summary>
	IEnumerator DelayToDisableWayPoints(){
		yield return new WaitForSeconds (2.0f);
		yield return new WaitForEndOfFrame ();
		TOD_Sky.Instance.Cycle.Hour = dayHour;
		TOD_Sky.Instance.GetComponent<TOD_WeatherManager> ().Atmosphere = Atmosphere;
		TOD_Sky.Instance.GetComponent<TOD_WeatherManager> ().Clouds = Cloud;
		TOD_Sky.Instance.GetComponent<TOD_WeatherManager> ().Rain = Rain;

		if (WayPoint != null && WayPoint.Count > 0) {
			for (int i = 0; i < WayPoint.Count; i++) {
				if (i != 0 && WayPoint [i].name != "WayPointLast") {
					WayPoint [i].gameObject.SetActive (false);
				}
			}
			for (int i = 0; i < tglandingH.landingMarkers.Count; i++) {
				if (i != 0) {
					tglandingH.landingMarkers [i].gameObject.SetActive (false);
				}
			}
			if (Targets.Count > 0) {
				tglandingH.landingMarkers [tglandingH.landingMarkers.Count - 1].gameObject.SetActive (true);
			}
		}
	}
	/// <summary>
	/// IsLand separates a landing report from a checkpoint pass. Only checkpoint passes move the
	/// route on, and only while CurrentWay is below the last index. For example, with 3 waypoints
	/// CurrentWay goes 0 → 1 → 2 and then stays at 2. Each step hides the old marker and shows the
	/// next waypoint and marker.
	/// </summary>
	public void OnCompleteTrigger(bool IsLand = false){
			if (!IsLand && UpdateSetaAfterTrigger) {
				if (CurrentWay < WayPoint.Count - 1) {

					tglandingH.landingMarkers [CurrentWay].gameObject.SetActive (false);
					CurrentWay++;
					WayPoint [CurrentWay].gameObject.SetActive (true);
					tglandingH.landingMarkers [CurrentWay].gameObject.SetActive (true);
					setaPoint.toLook = WayPoint [CurrentWay];
				}
			}
		// Success here is shown as tip text only. Failures are reported from Update through
		// setMissionStatus.
		switch (MissionType){
		case FSMissionType.Tour:
			if (!IsLand)
				CountOfObjectives++;
			FSHudTip.FSsetText ("Objective complete, now go to the next objective.");
			break;
		// Landing reports count too. With TotalObjectives 3, the second trigger shows "now take
		// off" and the third overwrites it with "Taxi complete."
		case FSMissionType.StartEngineAndTakeOff:
			CountOfObjectives++;
			if (CountOfObjectives >= (TotalObjectives - 1)) {
				FSHudTip.FSsetText ("Taxi complete, now take off.");
			}
			if (CountOfObjectives >= TotalObjectives) {
				FSHudTip.FSsetText ("Taxi complete.");
			}
			break;
		// Every report counts, including the landing. The landing message appears only once the
		// count has reached TotalObjectives - 1.
		case FSMissionType.TourAndLand:
			CountOfObjectives++;
			FSHudTip.FSsetText ("Objective complete, now go to the next Objective.");
			if (CountOfObjectives >= (TotalObjectives - 1)) {
				FSHudTip.FSsetText ("Objective complete, now land.");
				if (IsLand) {
					FSHudTip.FSsetText ("Tour complete.");
				}
			}
			break;
		case FSMissionType.PerformLanding:
			CountOfObjectives++;
			if (IsLand) {
				FSHudTip.FSsetText ("Landing complete.");
			}
			break;
		// Pattern shared by several missions: checkpoints add to the count, and a landing finishes
		// the mission only after the count reaches TotalObjectives.
		case FSMissionType.SoloFlight:
			if (!IsLand) {
				CountOfObjectives++;
			} 
			if (CountOfObjectives >= TotalObjectives) {
				if (IsLand) {
					FSHudTip.FSsetText ("Solo flight complete.");
				}
			}
			break;
		// Night means the sky hour is above 20 or below 4. A dayHour of 22 passes, while 12 does
		// not unless the cycle has moved on.
		case FSMissionType.LandAtNight:
			CountOfObjectives++;
			if (IsLand) {
				if (TOD_Sky.Instance.Cycle.Hour > 20 || TOD_Sky.Instance.Cycle.Hour < 4) {
					FSHudTip.FSsetText ("Landing complete.");
				}
			}
			break;
		case FSMissionType.LandWithHeavyRain:
			if (IsLand) {
				if (TOD_Sky.Instance.GetComponent<TOD_WeatherManager> ().Rain == TOD_WeatherManager.RainType.Heavy) {
					FSHudTip.FSsetText ("Landing complete.");
				}
			}
			break;
		// StallOK is latched in Update after 1.5 s of continuous stall.
		case FSMissionType.DoAirplaneStallAndRecoverControll:
			if (StallOK) {
				if (IsLand) {
					FSHudTip.FSsetText ("Landing complete.");
				}
			}
			break;
		case FSMissionType.ConfigAutoPilot:
			if (IsLand) {
				if (AutoPilotComplete) {
					FSHudTip.FSsetText ("Landing complete.");
				}
			}
			break;
		// UnderRadar is never set back to true after a failure in Update, so a failed run can no
		// longer show the landing message.
		case FSMissionType.FlyUnderRadar:
			if (!IsLand) {
				CountOfObjectives++;
				FSHudTip.FSsetText ("Go to next checkpoint.");
			}
			if (CountOfObjectives >= TotalObjectives) {
				if (IsLand) {
					if (UnderRadar) {
						FSHudTip.FSsetText ("Landing completed.");
					}
				}
			}
			break;
		case FSMissionType.FlyOverClouds:
			if (IsLand) {
				if (CloudsComplete) {
					FSHudTip.FSsetText ("Landing complete.");
				}
			}
			break;
		case FSMissionType.TouchAndGo:
			if (TouchAndGo) {
				if (IsLand) {
					FSHudTip.FSsetText ("Landing complete.");
				}
			}
			break;
		// Only landings count here, one for each airport.
		case FSMissionType.TakeoffAndLandInSomeAirports:
			if (IsLand) {
				CountOfObjectives++;
				FSHudTip.FSsetText ("Landing complete, now go to the next airport.");
				if (CountOfObjectives >= TotalObjectives) {
					FSHudTip.FSsetText ("Mission complete.");
				}
			}
			break;
		case FSMissionType.Parachuting:
			if (!IsLand) {
				CountOfObjectives++;
			}
			if (CountOfObjectives >= TotalObjectives) {
				if (IsLand) {
					FSHudTip.FSsetText ("Landing complete.");
				}
			}
			break;
		case FSMissionType.TransportSupplies:
			if (!IsLand) {
				CountOfObjectives++;
			}
			if (CountOfObjectives >= TotalObjectives) {
				FSHudTip.FSsetText ("Objective complete, now prepare to land.");
				if (IsLand) {
					FSHudTip.FSsetText ("Landing complete.");
				}
			}
			break;
		// The first counted checkpoint also starts the whale timer in Update.
		case FSMissionType.FlyAroundWhaleArea:
			if (!IsLand) {
				CountOfObjectives++;
			}
			if (CountOfObjectives >= TotalObjectives) {
				FSHudTip.FSsetText ("Objective complete, now prepare to land.");
				if (IsLand) {
					if (WhaleComplete) {
						FSHudTip.FSsetText ("Landing complete.");
					}
				}
			}
			break;
		// Shows progress after each report, e.g. "People found 2/5".
		case FSMissionType.FlyAndSearchForAnimals:
			if (!IsLand) {
				CountOfObjectives++;
			}
			FSHudTip.FSsetText ("People found " + CountOfObjectives + "/" + TotalObjectives);
			if (CountOfObjectives >= TotalObjectives) {
				FSHudTip.FSsetText ("Objective complete, now land.");
				if (IsLand) {
					FSHudTip.FSsetText ("Landing complete.");
				}
			}
			break;
		case FSMissionType.FlyAroundAirportWaitingForLandPermission:
			if (IsLand) {
				if (LandingPermission) {
					FSHudTip.FSsetText ("Landing complete.");
				}
			}
			break;
		case FSMissionType.PerformLandWithBreakMotor:
			if (IsLand) {
				FSHudTip.FSsetText ("Landing complete.");
			}
			break;
		case FSMissionType.SearchForShipwreckedAndThrowSupplies:
			if (!IsLand) {
				CountOfObjectives++;
				FSHudTip.FSsetText ("Objective complete, now prepare to land.");
			}
			if (CountOfObjectives >= TotalObjectives) {
				if (IsLand) {
					FSHudTip.FSsetText ("Landing complete.");
				}
			}
			break;
		case FSMissionType.SearchForCrashedPlane:
			if (!IsLand) {
				CountOfObjectives++;
				FSHudTip.FSsetText ("Congratulations, you have found the airplane, now go back to the airport and inform the airplane location.");
			}
			if (CountOfObjectives >= TotalObjectives) {
				if (IsLand) {
					FSHudTip.FSsetText ("Landing complete");
				}
			}
			break;
		case FSMissionType.AirShowNearAirport:
			if (IsLand) {
				if (AirShowComplete) {
					FSHudTip.FSsetText ("Landing complete");
				}
			}
			break;
		// Once Update has latched SafeFlightTestOfFail, no success tip is shown.
		case FSMissionType.SafeFlightBombTransport:
			if (!IsLand) {
				CountOfObjectives++;
			}
			if (CountOfObjectives >= TotalObjectives) {
			    if(!SafeFlightTestOfFail)
				    if (IsLand) {
					    FSHudTip.FSsetText ("Solo flight complete");
				    }
			}
			break;
		case FSMissionType.PulverizeFarm:
			if (!IsLand) {
				CountOfObjectives++;
				FSHudTip.FSsetText ("Farm pulverized! Now prepare to land.");
			}
			if (CountOfObjectives >= TotalObjectives) {
				if (IsLand) {
					FSHudTip.FSsetText ("Landing complete.");
				}
			}
			break;
		case FSMissionType.EscortAirplaneToAirport:
			if (IsLand) {
				if (ObjectFollowCorrectly) {
					FSHudTip.FSsetText ("Escort complete.");
				}
			}
			break;
		case FSMissionType.FollowUFO:
			if (IsLand) {
				if (ObjectFollowCorrectly) {
					FSHudTip.FSsetText ("You have discovered the UFO.");
				}
			}
			break;
		// The loop leaves toLook on the last entry in Targets that is not IsDestroyed. If toLook
		// ends where it began, the arrow is sent to the final waypoint.
		case FSMissionType.TakeDownFlyingTarget:
			if (!IsLand) {
				CountOfObjectives++;
				FSHudTip.FSsetText ("Targets destroyed: " + CountOfObjectives + "/" + TotalObjectives);
				Transform cTarg = setaPoint.toLook;
				for (int i = 0; i < Targets.Count; i++) {
					if (!Targets [i].GetComponent<FSWayPointFollow> ().IsDestroyed) {
						setaPoint.toLook = Targets [i];
					}
				}
				if(setaPoint.toLook == cTarg) {
					setaPoint.toLook = WayPoint [WayPoint.Count - 1];
				}
			}
			if (CountOfObjectives >= TotalObjectives) {
				if (IsLand) {
					FSHudTip.FSsetText ("Mission complete.");
				}
			}
			break;
		// Same target selection as the flying-target case, but the tip switches to "fly back to
		// base" once every target is counted.
		case FSMissionType.TakeDownGroundTarget:
			if (!IsLand) {
				CountOfObjectives++;
				if (CountOfObjectives >= TotalObjectives) {
					FSHudTip.FSsetText ("Targets neutralized, now fly back to base.");
				} else {
					FSHudTip.FSsetText ("Targets destroyed: " + CountOfObjectives + "/" + TotalObjectives);
				}
				Transform cTarg = setaPoint.toLook;
				for (int i = 0; i < Targets.Count; i++) {
					if (!Targets [i].GetComponent<FSWayPointFollow> ().IsDestroyed) {
						setaPoint.toLook = Targets [i];
					}
				}
				if(setaPoint.toLook == cTarg) {
					setaPoint.toLook = WayPoint [WayPoint.Count - 1];
				}
			}
			if (CountOfObjectives >= TotalObjectives) {
				if (IsLand) {
					FSHudTip.FSsetText ("Mission complete.");
				}
			}
			break;
		// The tip is set whenever the count reaches TotalObjectives, whether or not the report is
		// a landing.
		case FSMissionType.LandOnMovingBus:
			if (!IsLand)
				CountOfObjectives++;
			if (CountOfObjectives >= TotalObjectives) {
				FSHudTip.FSsetText ("Land complete.");
			}
			break;
		// Here each checkpoint report counts against the pilot. With TotalObjectives 3, two hits
		// and then a landing show "Mission complete." A third hit shows failure, and a later
		// landing does not override it.
		case FSMissionType.AvoidBalloonsDuringFlight:
			if (!IsLand)
				CountOfObjectives++;
			if (CountOfObjectives >= TotalObjectives) {
				FSHudTip.FSsetText ("Mission failed!");
			}else if (IsLand) {
				FSHudTip.FSsetText ("Mission complete.");
			}
			break;
		}
	}

	// Update is called once per frame
	void Update () {
		// Skips all checks while no aircraft exists.
		if (TGAircraft.aircraft == null) {
			return;
		}
		switch (MissionType){
		// EngineOn latches once every engine reports isOn at the same time, so the tip is sent
		// once.
		case FSMissionType.StartEngineAndTakeOff:
			if (!EngineOn) {
				

				int runningEngines = 0;
				for (int i = 0; i < TGAircraft.aircraft.engineManager.engines.Length; i++) {
					if (TGAircraft.aircraft.engineManager.engines [i].isOn) {
						runningEngines++;
					}
				}
				if (runningEngines >= TGAircraft.aircraft.engineManager.engines.Length) {
					EngineOn = true;
					if(!LockTextMsg){
						FSHudTip.FSsetText ("Engine on, now taxi the airplane and take off.");
						LockTextMsg = true;
					}
				}
			}
			break;
		case FSMissionType.DoAirplaneStallAndRecoverControll:
			// The stall must last 1.5 s without a break. After StallOK is set, the else branch
			// just keeps the counter at zero.
			if (!StallOK && TGAircraft.Stall) {
				StallCount += Time.deltaTime;
				if (StallCount >= 1.5f) {
					StallOK = true;
					if(!LockTextMsg){
						FSHudTip.FSsetText ("You perflectly stalled the airplane, now land.");
						LockTextMsg = true;
					}
				}
			} else {
				StallCount = 0;
			}
			break;
		case FSMissionType.FlyUnderRadar:
			// Altitude is y minus altimeterCorrection. Exceeding MaxYPos for more than
			// MaxTimeOutOfYPos in a row fails the mission; dropping below resets the count. With
			// the default of 5 s, 5.1 s above fails. LockTextMsg is cleared first so the failure
			// text can replace the warning. The count of -1000 and UnderRadar false keep this
			// branch from running again.
			if (UnderRadar && TGAircraft.aircraftTransform.position.y - TGAircraft.altimeterCorrection > MaxYPos) {
				CountOutOfY += Time.deltaTime;
				if(!LockTextMsg){
					FSHudTip.FSsetText ("Please fly under the radar altitude.");
					LockTextMsg = true;
				}
				if(CountOutOfY > MaxTimeOutOfYPos){
					UnderRadar = false;
					LockTextMsg = false;
					if(!LockTextMsg){
						FSHudTip.FSsetText ("Mission Failed");
						TGAircraftFacade.hudControls.setMissionStatus (false, true);
						LockTextMsg = true;
						CountOutOfY = -1000;
					}
				}else{
					UnderRadar = true;
				}
			}else{
				CountOutOfY = 0;
				LockTextMsg = false;
			}
			break;
		case FSMissionType.FlyOverClouds:
			// Time above the cloud height adds up across separate climbs; it is not reset when the
			// aircraft descends.
			if (!CloudsComplete) {
				if (TGAircraft.aircraftTransform.position.y >= PosYofClouds) {
					OnCloudsCount += Time.deltaTime;
					if (OnCloudsCount >= RequiredTimeOnClouds) {
						FSHudTip.FSsetText ("Mission over clouds complete, now land.");
						CloudsComplete = true;
					}
				}
			}
			break;
		case FSMissionType.TouchAndGo:
			// Two or more grounded wheels add to TouchAndGoTime. More than 0.35 s arms the check,
			// and leaving the ground with 3 s or less in total counts as a touch-and-go. For
			// example, 1.2 s on the ground passes, while 4 s resets on lift-off. A bounce under
			// 0.35 s leaves its time in the total.
			if (!TouchAndGo && !LockTextMsg) {
				if (TGAircraft.aircraft.wheelsManager.isGroundedTwoWheelsOrMore ()) {
					TouchAndGoTime += Time.deltaTime;
					if (TouchAndGoTime > 0.35f) {
						CanCheckGd = true;
					}
				} else {
					if (TouchAndGoTime <= TouchAndGoMaxTime) {
						if (CanCheckGd) {
							TouchAndGo = true;
							if(!LockTextMsg){
								FSHudTip.FSsetText ("Touch And Go Completed, now fly around the airport, and Land");
								LockTextMsg = true;
								TouchAndGo = true;
							}
						}
					}else{
						CanCheckGd = false;
						TouchAndGoTime = 0;
					}
				}
			}
			break;
		case FSMissionType.ConfigAutoPilot:
			if (!AutoPilotComplete) {
				// All three autopilot values must match exactly while the autopilot is on. After
				// that the check stops for good.
				if (TGAircraft.aircraft.autoPilot.autoPilotOn) { 
					if (TGAircraft.aircraft.autoPilot.autoHeading == AutoPilotDirection) {
						if (TGAircraft.aircraft.autoPilot.autoSpeed == AutoPilotSpeed) {
							if (TGAircraft.aircraft.autoPilot.autoAltitude == AutoPilotAltitude) {
								AutoPilotComplete = true;
								FSHudTip.FSsetText ("Configuration of auto pilot complete.");
							}
						}
					}
				}
			}
			break;
		case FSMissionType.SafeFlightBombTransport:
			if (!SafeFlightTestOfFail) {
				// DeltaAngle(angle, 360) gives a signed angle in -180 to 180, e.g. 350 gives 10
				// and 10 gives -10, so wrap-around near zero does not look like a large tilt.
				Xrot = Mathf.DeltaAngle (TGAircraft.aircraftTransform.localEulerAngles.x, 360);
				Zrot = Mathf.DeltaAngle (TGAircraft.aircraftTransform.localEulerAngles.z, 360);
				HintText.text = "Pitch: " + Xrot.ToString ("n2") + " / " + MaxSafeFlightAngularXZ.x;
				HintText.text += "\nRoll: " + Zrot.ToString ("n2") + " / " + MaxSafeFlightAngularXZ.y;
				// For example, an IAS of 200 is shown and compared as 106 kts.
				HintText.text += "\nSpeed: " + (int)(TGAircraftFacade.IAS * 0.53f) + " / " + MaxSafeFlightSpeed + " kts";

				// The three limits are checked separately. Breaking any of them latches the
				// failure, and more than one may report in the same frame.
				if (Mathf.Abs(Xrot) > MaxSafeFlightAngularXZ.x) {
					FSHudTip.FSsetText ("Mission failed, do your best next time.");
					TGAircraftFacade.hudControls.setMissionStatus (false, true);
					SafeFlightTestOfFail = true;
				}
				if (Mathf.Abs(Zrot) > MaxSafeFlightAngularXZ.y) {
					FSHudTip.FSsetText ("Mission failed, do your best next time.");
					TGAircraftFacade.hudControls.setMissionStatus (false, true);
					SafeFlightTestOfFail = true;
				}
				if ((TGAircraftFacade.IAS * 0.53f) > MaxSafeFlightSpeed) {
					FSHudTip.FSsetText ("Mission failed, do your best next time.");
					TGAircraftFacade.hudControls.setMissionStatus (false, true);
					SafeFlightTestOfFail = true;
				}
			}
			break;
		case FSMissionType.FlyAroundAirportWaitingForLandPermission:
			if (!LandingPermission) {
				// The timer runs only while airborne and closer than 5000 to the airport. Outside
				// those conditions it pauses rather than resets.
				if (TGAircraftFacade.getDistanceToAirport () < 5000) {
					if (!TGAircraft.aircraft.wheelsManager.isGrounded()) {
						TimePermissionCount += Time.deltaTime;
						HintText.text = "Wait time: " + TimePermissionCount.ToString ("F0") + "s/ " + TimeToLiberateLanding + "s";
						if (TimePermissionCount >= TimeToLiberateLanding) {
							HintText.text = "Runway clear.\n Please land now\n in the runway 10.";
							LandingPermission = true;
							FSHudTip.FSsetText ("Runway clear. Please land now in the runway 10.");
							// Counted once, because LandingPermission stops this branch from
							// running again.
							CountOfObjectives++;
						}
					}
				}
			}
			break;
		case FSMissionType.AirShowNearAirport:
			if (!AirShowComplete) {
				// Time in the band adds up across separate passes.
				if (TGAircraft.aircraftTransform.position.y - TGAircraft.altimeterCorrection < AirshowMaxYPos) {
					if (TGAircraft.aircraftTransform.position.y - TGAircraft.altimeterCorrection > AirshowMinYPos) {
						AirShowCount += Time.deltaTime;
						if (AirShowCount >= AirShowMaxTime) {
							AirShowComplete = true;
							FSHudTip.FSsetText ("Airshow complete, now land.");
						}
					}
				}
			}
			break;
		case FSMissionType.EscortAirplaneToAirport:
			// The distance is sampled once every DistanceCalculateInterval. With the default of 3
			// chances, the third out-of-range sample fails the escort, so failure comes after at
			// least about 9 s away from the target.
			if (ObjectFollowCorrectly) {
				TargetDistCount += Time.deltaTime;
				if (TargetDistCount > DistanceCalculateInterval) {
					float currentDistance = Vector3.Distance (TGAircraft.aircraftTransform.position, Target.position);
					HintText.text = "Current distance: " + currentDistance.ToString ("n2") + " KM" + "\n Max distance: " + MaxDistanceFromTarget.ToString ("n2") + " KM";

					if (currentDistance > MaxDistanceFromTarget) {
						ChancesToRecoverPlaneDist++;
						if (ChancesToRecoverPlaneDist >= MaxChancesToRecoverPlaneDist) {
							TGAircraftFacade.hudControls.setMissionStatus (false, true);
							FSHudTip.FSsetText ("Mission failed, do your best next time.");
							ObjectFollowCorrectly = false;
						}
					}
					TargetDistCount = 0;
				}
			}
			break;
		case FSMissionType.FollowUFO:
			// Phase one shows the remaining approach distance, e.g. 12 - 5 = 7, until the aircraft
			// is inside MaxDistanceFromTarget. Phase two samples every 3 s. In-range samples add 3
			// s of chase time, and out-of-range samples add strikes. With MaxChasingTime 35,
			// twelve in-range samples (36 s) finish the chase.
			if (!LockTextMsg) {
				if (!StartUfoChase) {
					float currentDistance = Vector3.Distance (TGAircraft.aircraftTransform.position, Target.position);
					HintText.text = "Remaining Distance: \n" + (currentDistance - MaxDistanceFromTarget).ToString ("n2") + " KM";
					if (currentDistance < MaxDistanceFromTarget) {
						StartUfoChase = true;
					}
				}

				if (StartUfoChase) {
					if (ObjectFollowCorrectly) {
						TargetDistCount += Time.deltaTime;
						float currentDistance = Vector3.Distance (TGAircraft.aircraftTransform.position, Target.position);
						if (TargetDistCount > DistanceCalculateInterval) {
							HintText.text = "Current distance: " + currentDistance.ToString ("n2") + "\nMax distance: " + MaxDistanceFromTarget.ToString ("n2");
							if (currentDistance > MaxDistanceFromTarget) {
								ChancesToRecoverPlaneDist++;
								if (ChancesToRecoverPlaneDist >= MaxChancesToRecoverPlaneDist) {
									FSHudTip.FSsetText ("Mission Failed, do your best next time.");
									TGAircraftFacade.hudControls.setMissionStatus (false, true);
									ObjectFollowCorrectly = false;
								}
							} else {
								ChasingTime += DistanceCalculateInterval;
								HintText.text = "Current distance: " + currentDistance.ToString ("n2") + "\nMax distance: " + MaxDistanceFromTarget.ToString ("n2")
								+ "\nRemaining time: " + ChasingTime + " / " + MaxChasingTime;
								if (ChasingTime >= MaxChasingTime) {
									CountOfObjectives++;
									ObjectFollowCorrectly = true;
									FSHudTip.FSsetText ("Inspection done, now return to base.");
									setaPoint.toLook = WayPoint [WayPoint.Count - 1];
									// Uses WayPoint.Count - 1 as a landingMarkers index, relying
									// on the two lists having matching lengths.
									tglandingH.landingMarkers [WayPoint.Count - 1].gameObject.SetActive (true);
									// Latching here stops the whole UFO branch after the
									// inspection is done.
									LockTextMsg = true;
								}
							}
							TargetDistCount = 0;
						}
					}
				}
			}
			break;
		case FSMissionType.FlyAroundWhaleArea:
			// Once any checkpoint is counted, the timer runs every frame wherever the aircraft is.
			if (!WhaleComplete) {
				if (CountOfObjectives > 0) {
					WhaleTimer += Time.deltaTime;
					if (WhaleTimer >= RequiredWhaleTime) {
						WhaleComplete = true;
						FSHudTip.FSsetText ("Time looking whales done, now go to Land");
					}
				}
			}
			break;
		case FSMissionType.Parachuting:
			// One jump is counted each time the timer passes IntervalOfJumps. The timer starts
			// with the mission, so 5 jumpers at 1 s take just over 5 s. After that the tip is
			// shown once.
			if (JumpersCount < numberOfParachuters) {
				ParachuteTimer += Time.deltaTime;
				if(ParachuteTimer > IntervalOfJumps){
					Debug.Log ("Throwed Parachuter");
					JumpersCount++;
					ParachuteTimer = 0;
				}
			} else {
				if(!LockTextMsg){
					FSHudTip.FSsetText ("All parachuters Jumped, now prepare to land");
					LockTextMsg = true;
				}
			}
			break;
		}
	}
}
