/*
 * Simulates the flight physics of an aircraft on its Rigidbody each physics step and publishes
 * speed, vertical speed and altitude to static fields of TGAircraftFacade. init runs once, from
 * Awake or from an earlier outside call. It caches sibling components, sums TGSolid surface areas
 * by kind, notifies the facade or the scene's dependencies, and holds the body kinematic.
 * FixedUpdate counts steps and releases the body with startVelocity on the 100th step. Unless the
 * aircraft is destroyed, it passes controller or autopilot inputs through Move, then applies wind
 * and turbulence. The static aircraft and aircraftTransform point at the instance that last ran
 * init.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TGAircraft : MonoBehaviour
{
	//Classes
	[HideInInspector]
	public bool isTailWheel;

	/// <summary>
	/// Subtracted from the transform's y to give the altimeter altitude; it is static, so all
	/// instances share it, and it is set through updateAltimeterCorrection.
	/// </summary>
	public static float altimeterCorrection = 0f;

	/// <summary>
	/// Body speed times 3.6, truncated to int each FixedUpdate; for example, a speed of 50 gives
	/// 180.
	/// </summary>
	public int IAS;
	public bool spoilersOn;
	public bool gearDown;
	public float speed;
	public float verticalSpeed;
	public bool tiresBrake;
	/// <summary>
	/// Set once in init from mass/1000, bounded between 200 and 400; for example, a mass of 300000
	/// gives 300 and a mass of 80000 gives 200.
	/// </summary>
	public float maxIAS;

	[HideInInspector]
	public TGDestroyAircraft destroyAircraft;

	//TGAircraft data
	public Rigidbody myBody;
	/// <summary>
	/// Summed in init from each child TGSolid whose surface is Wing; the next three fields collect
	/// the Elevator, Rudder and NonLift surfaces.
	/// </summary>
	float areaWing;
	float areaElevator;
	float areaRudder;
	float areaNonLiftSurface;

	private static Transform aircraftTransformPrivate;
	public static GameObject dummieForTests;
  /// <summary>
  /// When no transform has been assigned yet, the getter creates a placeholder GameObject so that
  /// callers running before init get a transform instead of null. The placeholder is made only
  /// once: if the field is later cleared while the placeholder still exists, the getter returns
  /// null.
  /// </summary>
  public static Transform aircraftTransform{
    get{
      if(aircraftTransformPrivate == null && dummieForTests == null){
        dummieForTests = new GameObject("pretentionOfNullError");
        aircraftTransformPrivate = dummieForTests.transform; //It should never be null, but in this case we preventing null. 
      }
      return aircraftTransformPrivate;
    }
    set
    {
       aircraftTransformPrivate = value;
    }
  }


	/// <summary>
	/// Recomputed in ControlThrottle as engineOnMultiplier × Throttle × m_MaxEnginePower and
	/// applied as thrust along the nose in CalculateLinearForces.
	/// </summary>
	public float EnginePower;
	public float m_MaxEnginePower = 40f;


	[HideInInspector]
	public TGCenterOfMass centerOfMass;
	[HideInInspector]
	public AirplaneController airplaneController;
	[HideInInspector]
	public TGEnginesManager engineManager;
	[HideInInspector]
	public FlapManager flapManager;
	[HideInInspector]
	public TGAircraftInfo aircraftInfo;
	[HideInInspector]
	public GearManager gearManager;
	[HideInInspector]
	public TGAircraftCreator aircraftCreator;
	[HideInInspector]
	public ReverseManager reverseManager;
	[HideInInspector]
	public CameraManager cameraManager;
	[HideInInspector]
	public TGAutoPilot autoPilot;
	[HideInInspector]
	public Light directionalLight;
	[HideInInspector]
	public TGMainWheels mainWheels;

	public float Throttle { get; set; }
	public bool AirBrakes { get; private set; }
	public float ForwardSpeed { get; private set; }
	public float MaxEnginePower
	{
		get { return m_MaxEnginePower; }
	}
	public float RollAngle { get; private set; }
	public float PitchAngle { get; private set; }
	public float RollInput { get; private set; }
	public float PitchInput { get; private set; }
	public float YawInput { get; private set; }
	public float ThrottleInput { get; set; }

	private Vector3 posAnterior;

	/// <summary>
	/// Baseline captured in init; CalculateDrag multiplies it by ForwardSpeed each step, so reading
	/// the body's current value instead would compound the scaling.
	/// </summary>
	private float m_OriginalAngularDrag;
	public float m_Lift = 0.002f;
	public float m_ZeroLiftSpeed = 300f;
	public float m_RollEffect = 1f;
	public float m_PitchEffect = 1f;
	public float m_YawEffect = 0.2f;
	public float m_BankedTurnEffect = 0.5f;
	public float m_AerodynamicEffect = 0.02f;
	public float m_AutoTurnPitch = 0.5f;
	public float m_AutoRollLevel = 0.2f;
	public float m_AutoPitchLevel = 0.2f;
	/// <summary>
	/// Throttle units per second that Throttle moves toward ThrottleInput; at 0.3, going from 0 to
	/// 1 takes about 3.3 s.
	/// </summary>
	public float m_ThrottleChangeSpeed = 0.3f;
	public float m_DragIncreaseFactor = 0.001f;
	/// <summary>
	/// Square of the cosine between the nose and the velocity direction: 1 when flying along the
	/// nose and 0 when sliding sideways. It scales velocity alignment, lift and torque.
	/// </summary>
	float m_AeroFactor;
	/// <summary>
	/// When true, ControlThrottle overrides ThrottleInput with -0.5.
	/// </summary>
	bool m_Immobilized = false;
	/// <summary>
	/// Sine of the roll angle, set in AutoLevel; CalculateTorque turns it into yaw torque so that
	/// banking turns the aircraft.
	/// </summary>
	float m_BankedTurnAmount;
	public float lFactor = 1;
	[HideInInspector]
	public TGWheelsManager wheelsManager;
	/// <summary>
	/// Still holds the previous step's speed at the idle-stop check in FixedUpdate, because it is
	/// refreshed only after that check.
	/// </summary>
	[HideInInspector]
	public float magnitudeRigidbody;

	/// <summary>
	/// True while IAS is below the stall minimum and no wheel touches the ground; set each step in
	/// CalculateDrag.
	/// </summary>
	public static bool Stall;


	/// <summary>
	/// Skips init when an outside caller has already run it before Awake.
	/// </summary>
	void Awake ()
	{
		if (!inited) {
			init ();
		}
	}

	/// <summary>
	/// Physics-step counter: step 100 releases the body, collision sparks wait for step 1000, and
	/// turbulence timing uses it modulo 100 and modulo timingUpDown.
	/// </summary>
	int ctd;
	public Vector3 startVelocity;
	bool inited = false;

	/// <summary>
	/// The inited flag makes repeated calls return at once, which also keeps the surface areas from
	/// being summed twice. The static references are assigned before any facade or dependency is
	/// notified.
	/// </summary>
	public void init ()
	{
		if (inited) {
			return;
		}
		inited = true;
		aircraft = this;
		aircraftTransform =  GetComponent<Transform>();
		destroyAircraft = FindObjectOfType (typeof(TGDestroyAircraft)) as TGDestroyAircraft;
		myBody = GetComponent<Rigidbody> ();
		engineManager = GetComponent<TGEnginesManager> ();
		flapManager = GetComponent<FlapManager> ();
		wheelsManager = GetComponent<TGWheelsManager> ();
		aircraftInfo = GetComponent<TGAircraftInfo> ();
		gearManager = GetComponent<GearManager> ();
		airplaneController = GetComponent<AirplaneController> ();
		centerOfMass = GetComponentInChildren<TGCenterOfMass> ();
		aircraftCreator = GetComponent<TGAircraftCreator> ();
		reverseManager = GetComponent<ReverseManager> ();
		cameraManager = GetComponentInChildren<CameraManager> ();
		autoPilot = GetComponent<TGAutoPilot> ();



		mainWheels = GetComponentInChildren<TGMainWheels> ();

		// Takes the first directional light found; when a scene has several, Unity does not
		// guarantee their order.
		Light[] myLights = (Light[])FindObjectsOfType (typeof(Light));
		for (int i = 0; i < myLights.Length; i++) {
			if (myLights [i].type == LightType.Directional) {
				directionalLight = myLights [i];
				break;
			}
		}

		TGSolid[] solids = GetComponentsInChildren<TGSolid> ();
		for (int i = 0; i < solids.Length; i++) {
			switch (solids [i].surface) {

			case TGSolid.Surface.NonLift:
				areaNonLiftSurface += solids [i].area;
				break;

			case TGSolid.Surface.Wing:
				areaWing += solids [i].area;
				break;

			case TGSolid.Surface.Elevator:
				areaElevator += solids [i].area;
				break;

			case TGSolid.Surface.Rudder:
				areaRudder += solids [i].area;
				break;
			}
		}

		m_OriginalAngularDrag = myBody.angularDrag;

		// With a facade present only the facade is initialized; otherwise each
		// TGAircraftDependency in the scene receives aircraftOnScene.
		TGAircraftFacade aircraftFacade = FindObjectOfType (typeof(TGAircraftFacade)) as TGAircraftFacade;
		if (aircraftFacade == null) {
			TGAircraftDependency[] aircraftDependencys = (TGAircraftDependency[])FindObjectsOfType (typeof(TGAircraftDependency));
			for (int i = 0; i < aircraftDependencys.Length; i++) {
				aircraftDependencys [i].aircraftOnScene ();
			}
		} else {
			aircraftFacade.initFacade ();
		}

		maxIAS = TGStaticsAndTools.clamp (myBody.mass / 1000f, 200, 400);

		// Kept kinematic until FixedUpdate releases it on step 100, so physics does not move the
		// aircraft before then.
		myBody.isKinematic = true;

		//must add to all meshcolliders
		AddColliderTags ();
	}



	/*
	 * Tags every mesh collider whose name contains COLLIDER
	 */
	void AddColliderTags ()
	{
		// Scans every mesh collider in the scene, not only this aircraft's children; the match is
		// case-sensitive, and the AIRPLANECOLLIDER tag must be defined in the project for the
		// assignment to work.
		MeshCollider[] meshColliders = FindObjectsOfType (typeof(MeshCollider)) as MeshCollider[];
		for (int i = 0; i < meshColliders.Length; i++) {
			if (meshColliders [i].name.IndexOf ("COLLIDER") >= 0) {
				meshColliders [i].tag = "AIRPLANECOLLIDER";
			}
		}
	}

	public void updateAltimeterCorrection (float value)
	{
		altimeterCorrection = value;
	}


	void FixedUpdate ()
	{
		if (aircraftTransform == null || myBody == null) {
			return;
		}

		//releases the body with the start velocity
		ctd++;
		// Fires exactly once; at a 0.02 s fixed step, this is 2 s after the first physics step.
		if (ctd == 100) {
			myBody.isKinematic = false;
			myBody.velocity = startVelocity;
		}

		// Zeroes the velocity when the throttle is near idle and the previous step's speed is
		// below 0.01, so a parked aircraft does not creep.
		if (Mathf.Abs (TGAircraftFacade.throttle) < 0.05f && Mathf.Abs (magnitudeRigidbody) < 0.01f) {
			myBody.velocity = Vector3.zero;
		}
		// A destroyed aircraft is frozen, and the rest of the step, including weather, is skipped.
		if (destroyAircraft.isAirplaneDead) {
			myBody.velocity = Vector3.zero;
			myBody.isKinematic = true;
			return;
		}

		magnitudeRigidbody = myBody.velocity.magnitude;
		TGAircraftFacade.magnitudeRigidBody = magnitudeRigidbody;

		speed = magnitudeRigidbody;
		IAS = (int)(speed * 3.6f);
		TGAircraftFacade.IAS = IAS;
		verticalSpeed = myBody.velocity.y;

		//altitude

		TGAircraftFacade.altimeterAltitude = TGStaticsAndTools.clamp (TGAircraft.aircraftTransform.position.y - altimeterCorrection, 0, 99999);
		TGAircraftFacade.verticalSpeed = verticalSpeed;
		tiresBrake = TGAircraftFacade.tiresBrake;
		//Chopper
		if (aircraftInfo.aircraftType == TGAircraftBuilder.AircraftPadrao.Helicopter) {

			chopperController = GetComponent<ChopperController> ();

		} else if (autoPilot.autoPilotOn) {
			Move (0, 0, 0, TGAircraftFacade.throttle, false);
		} else {
			// The elevator input is negated before it becomes PitchInput.
			Move (
         airplaneController.inputAileron,
         -airplaneController.inputElevator,
         airplaneController.inputRudder,
         TGAircraftFacade.throttle,
         airplaneController.spoilersON
       );
		}

		weatherEffects ();
	}

	public ChopperController chopperController;

	void Update ()
	{
	}

	public static TGAircraft aircraft = null;

	private float turbulenceForce;
	private int timingTurbulence;
	float angleTurbulence;

	private float throtteHasToBe;

	public void weatherEffects ()
	{
		//Wind 

		float windSpeed = TGAircraftFacade.windSpeed;
		float windDirection = TGAircraftFacade.windDirection;

		// Turns the facade's direction into the angle used for the x/z force; for example, 0
		// becomes 270 and 90 becomes 0 after wrapping.
		windDirection += 270;	
		windDirection = windDirection >= 360 ? windDirection - 360 : windDirection;

		// Force scale: 10 below a mass of 5000, otherwise 100.
		float massFactor = myBody.mass < 5000f ? 10 : 100;
		if (TGAircraftFacade.turbulence != 0f) {

			multiplicador = TGAircraftFacade.turbulence;
			// caso nao tenha wind
			turbulenceForce = windSpeed == 0f && multiplicador != 0f ? 2000f : windSpeed;
			turbulenceForce = turbulenceForce + multiplicador * 400;
			// The gust heading is re-drawn every 100 steps.
			if (ctd % 100 == 0) {
				angleTurbulence = UnityEngine.Random.Range (0, 360);
			}

			//changing force


			timingTurbulence++;
			// New gust parameters are drawn at intervals between (5 − turbulence)×100 and twice
			// that; for example, turbulence 3 gives 200 to 400 steps.
			if (timingTurbulence > nextTurbulence) {
				timingTurbulence = 0;
				float timeChange = (5 - TGAircraftFacade.turbulence) * 100;
				nextTurbulence = (int)UnityEngine.Random.Range (timeChange, timeChange * 2f);
				//changing direction
				float cosDir = Mathf.Cos (Mathf.Deg2Rad * angleTurbulence); 			//cos dir= x 
				float sinDir = Mathf.Sin (Mathf.Deg2Rad * angleTurbulence);				//sin dir = z 



				//changing up down
				if (ctd % timingUpDown == 0) {
					turbulenceUp = !turbulenceUp;
					timingUpDown = UnityEngine.Random.Range (10, 50);
				}

				//changing power
				float lowMiltiplicador = IAS / 100;
				lowMiltiplicador = lowMiltiplicador <= 1 ? 1 : lowMiltiplicador;
				// The force is cut to a tenth below 20 altitude, and lowMultiplicador2 then ramps
				// it from 0 at the ground up to full at 30.
				float localTurbulenceForce = TGAircraftFacade.altimeterAltitude < 20 ? turbulenceForce / 10 : turbulenceForce;
				localTurbulenceForce *= lowMiltiplicador;
				float lowMultiplicador2 = TGStaticsAndTools.clamp (TGAircraftFacade.altimeterAltitude / 30, 0, 1);
				forceTurbulence = new Vector3 (cosDir * localTurbulenceForce, localTurbulenceForce * (turbulenceUp ? 1 : -1), sinDir * localTurbulenceForce) * massFactor * lowMultiplicador2;		


			}

			//adding forces to the rigidbody
			//forceTurbulence
			if (timingTurbulence < 5) {		
				myBody.AddForceAtPosition (forceTurbulence, TGAircraft.aircraftTransform.position);	
			}				
		}

		//WIND
		float cosDirWind = Mathf.Cos (Mathf.Deg2Rad * windDirection); 			//cos dir= x 
		float sinDirWind = Mathf.Sin (Mathf.Deg2Rad * windDirection);				//sin dir = z 
		// Wind is ignored below an IAS of 10, so a stationary aircraft is not blown along.
		float appliedWindSpeed = IAS < 10 ? 0f : windSpeed;
		Vector3 vectorWind = new Vector3 (cosDirWind * appliedWindSpeed, 0, sinDirWind * appliedWindSpeed) * massFactor;
		myBody.AddForceAtPosition (vectorWind, TGAircraft.aircraftTransform.position);
	}

	/// <summary>
	/// The order matters: AutoLevel needs the fresh angles, drag and aerodynamics need
	/// ForwardSpeed, linear forces need EnginePower and m_AeroFactor, and torque needs
	/// m_BankedTurnAmount and m_AeroFactor.
	/// </summary>
	public void Move (float rollInput, float pitchInput, float yawInput, float throttleInput, bool airBrakes)
	{
		RollInput = rollInput;
		PitchInput = pitchInput;
		YawInput = yawInput;
		ThrottleInput = throttleInput;
		AirBrakes = airBrakes;

		ClampInputs ();

		CalculateRollAndPitchAngles ();
		AutoLevel ();

		CalculateForwardSpeed ();
		ControlThrottle ();

		CalculateDrag ();
		CaluclateAerodynamicEffect ();
		CalculateLinearForces ();
		CalculateTorque ();
	}

	void ClampInputs ()
	{
		RollInput = Mathf.Clamp (RollInput, -1f, 1f);
		PitchInput = Mathf.Clamp (PitchInput, -1f, 1f);
		YawInput = Mathf.Clamp (YawInput, -1f, 1f);
		ThrottleInput = Mathf.Clamp (ThrottleInput, -1f, 1f);
	}

	/// <summary>
	/// Angles are in radians; when the nose points straight up or down, the flattened forward is
	/// zero and the previous angles are kept.
	/// </summary>
	void CalculateRollAndPitchAngles ()
	{
		Vector3 flattenedForward = aircraftTransform.forward;
		flattenedForward.y = 0;

		if (flattenedForward.sqrMagnitude > 0) {
			flattenedForward.Normalize ();

			Vector3 localFlattenedForward = aircraftTransform.InverseTransformDirection (flattenedForward);
			PitchAngle = Mathf.Atan2 (localFlattenedForward.y, localFlattenedForward.z);

			Vector3 flattenedRight = Vector3.Cross (Vector3.up, flattenedForward);
			Vector3 localFlattenedRight = aircraftTransform.InverseTransformDirection (flattenedRight);
			RollAngle = Mathf.Atan2 (localFlattenedRight.y, localFlattenedRight.x);
		}
	}

	void AutoLevel ()
	{
		// Self-levelling applies only when an input is exactly zero; for example, a roll of 0.3
		// rad with no stick gives a RollInput of -0.06.
		m_BankedTurnAmount = Mathf.Sin (RollAngle);

		if (RollInput == 0f) {
			RollInput = -RollAngle * m_AutoRollLevel;
		}

		if (PitchInput == 0f) {
			PitchInput = -PitchAngle * m_AutoPitchLevel;
			PitchInput -= Mathf.Abs (m_BankedTurnAmount * m_BankedTurnAmount * m_AutoTurnPitch);
		}

	}


	void CalculateForwardSpeed ()
	{
		Vector3 localVelocity = aircraftTransform.InverseTransformDirection (myBody.velocity);
		// Backward motion counts as zero, so lift and torque never reverse.
		ForwardSpeed = Mathf.Max (0, localVelocity.z);
	}

	void ControlThrottle ()
	{
		if (m_Immobilized) {
			ThrottleInput = -0.5f;
		}

		// Throttle steps toward ThrottleInput and is then held between 0 and 1, so a negative
		// input never yields negative thrust; it shows up only as extra drag.
		Throttle += Throttle < ThrottleInput ? m_ThrottleChangeSpeed * Time.deltaTime : -m_ThrottleChangeSpeed * Time.deltaTime;
		Throttle = TGStaticsAndTools.clamp (Throttle, 0f, 1f);
		Throttle = TGStaticsAndTools.snap (Throttle, ThrottleInput, m_ThrottleChangeSpeed);
		Throttle = IAS < 30 ? Throttle < 0f ? 0f : Throttle : Throttle;
		EnginePower = engineManager.engineOnMultiplier * (Throttle * m_MaxEnginePower);
	}

	float multiplicador = 1f;

	/// <summary>
	/// Drag starts at 5 and gains points for airbrakes, gear, flaps, reverse input and ground
	/// contact. Up to 2 points are removed with altitude, and the total is divided by 100. For
	/// example, airbrakes, gear, ground and tire brakes at altitude 0 give 5+3+1.5+0.5+15 = 25, so
	/// drag is 0.25.
	/// </summary>
	void CalculateDrag ()
	{

		float mass = myBody.mass;

		float localDrag = 5;
		localDrag = AirBrakes ? localDrag + 3 : localDrag;
		localDrag = gearDown ? localDrag + 1.5f : localDrag;
		localDrag += flapManager.getFlapAngle () / 25;
		localDrag = ThrottleInput < 0 ? localDrag + 4 : localDrag;	
		localDrag = wheelsManager.isGrounded () ? localDrag + 0.5f : localDrag;
		localDrag = wheelsManager.isGrounded () && tiresBrake ? localDrag + 15 : localDrag;

		float altitudeDragMax = 5000;
		float altitudeDrag = TGStaticsAndTools.clamp (TGAircraftFacade.altimeterAltitude, 0f, altitudeDragMax) / altitudeDragMax * 2;
		localDrag -= altitudeDrag;


		myBody.drag = localDrag / 100;


		// Angular drag grows with forward speed and is zero at rest.
		myBody.angularDrag = m_OriginalAngularDrag * ForwardSpeed;


		// A descending touchdown pins vertical velocity to zero for the next 50 steps, counting
		// this one.
		if (verticalSpeed < 0 && wheelsManager.anyHitsGround ()) {
			ctdVerticalSpeed = 50;
		}
		if (ctdVerticalSpeed > 0) {
			myBody.velocity = new Vector3 (myBody.velocity.x, 0, myBody.velocity.z);
			ctdVerticalSpeed--;
		}
		//stall

		float ironMinimumSpeed = mass < 10000 ? 120 : 200;

		if (TGAircraftFacade.IAS < ironMinimumSpeed && !wheelsManager.anyHitsGround ()) {
			// While stalled, vertical velocity is overwritten with a value that falls by 0.05 per
			// step down to -10, which takes 200 steps; it resets on recovery.
			velocityY -= 0.05f;
			velocityY = velocityY < -10 ? -10 : velocityY;
			myBody.velocity = new Vector3 (myBody.velocity.x, velocityY, myBody.velocity.z);
			Stall = true;
		} else {
			velocityY = 0;
			Stall = false;
		}
	}

	int timingUpDown = 10;
	private bool turbulenceUp = true;
	private int nextTurbulence = 10;
	Vector3 forceTurbulence = Vector3.zero;

	private int ctdVerticalSpeed = 0;
	private float velocityY;

	void CaluclateAerodynamicEffect ()
	{

		// "Q" in old standards, which stands for dynamic pressure of a fluid: q = 0.5 * r * V^2
		if (magnitudeRigidbody > 0) {

			// q is zero until the speed exceeds 2. The flap term scales with flap deflection and
			// throttle input, and it is dropped when getFlapAngle returns exactly 1 or when IAS is
			// below 10.
			float q = magnitudeRigidbody > 2 ? m_AerodynamicEffect : 0f;
			float flap = flapManager.getFlapAngle () == 1f ? 0f : flapManager.getFlapAngle0To1 () * m_AerodynamicEffect * 10 * ThrottleInput;
			flap = IAS < 10 ? 0f : flap;
			q = q + flap;

			m_AeroFactor = Vector3.Dot (TGAircraft.aircraftTransform.forward, myBody.velocity.normalized);
			m_AeroFactor *= m_AeroFactor;

			// Performing aerodynamics: depends on angle between body and flying path
			Vector3 newVelocity = Vector3.Lerp (myBody.velocity, TGAircraft.aircraftTransform.forward * ForwardSpeed, m_AeroFactor * ForwardSpeed * q * Time.deltaTime);
			myBody.velocity = newVelocity;

			// Weathervane effect, the body pivot around velocity
			if (magnitudeRigidbody > 0.001f && myBody.velocity != Vector3.zero) {
				// LookRotation needs a non-zero direction, hence the guard.
				Quaternion targetOrientation = Quaternion.LookRotation (myBody.velocity, TGAircraft.aircraftTransform.up);
				myBody.rotation = Quaternion.Slerp (myBody.rotation, targetOrientation, q * Time.deltaTime);
			}

		}
	}

	void CalculateLinearForces ()
	{
		// Accumulate forces
		Vector3 forces = Vector3.zero;

		// Thrust
		forces += EnginePower * TGAircraft.aircraftTransform.forward;

		/*==========================================================
     * Lift is perpendicular to velocity, and stabilize AoA
     * Lift should be F = m * v * W, where W is angular velocity
     * But the world coordinate is arbitrarily chosen, and v*sin isn't v^2
     * So I will lost all yaw effect due to no horizontal lift. Such as turing.
     * However, lift is a fake physic effect, 
     * Thus use v^2  
     *==========================================================*/

		Vector3 lift = Vector3.Cross (myBody.velocity, TGAircraft.aircraftTransform.right).normalized;
		// Lift acts along cross(velocity, right) with magnitude ForwardSpeed² × m_AeroFactor ×
		// lFactor; for example, 50 gives 2500 when flying along the nose.
		float liftForce = ForwardSpeed * ForwardSpeed * m_AeroFactor * lFactor;
		forces += liftForce * lift;

		myBody.AddForce (forces);
	}


	void CalculateTorque ()
	{
		// Pitch, roll and yaw
		Vector3 torque = Vector3.zero;

		float pitchEffect = m_PitchEffect;
		float rollEffect = m_RollEffect;

		torque += PitchInput * pitchEffect * TGAircraft.aircraftTransform.right;
		torque += YawInput * m_YawEffect * TGAircraft.aircraftTransform.up;
		torque += -RollInput * rollEffect * TGAircraft.aircraftTransform.forward;
		torque += m_BankedTurnAmount * m_BankedTurnEffect * TGAircraft.aircraftTransform.up;

		// Scaling by ForwardSpeed and m_AeroFactor removes control authority at rest or when
		// sliding sideways.
		Vector3 localTorque = torque * ForwardSpeed * m_AeroFactor;
		myBody.AddTorque (localTorque);
	}


	void OnCollisionStay (Collision collisionInfo)
	{
		// Each contact's index selects a spark slot. On the ground, sparks are enabled only above
		// an IAS of 80; in the air, any tagged contact enables them.
		if (ctd > 1000) {
			int index = 0;
			foreach (ContactPoint contact in collisionInfo.contacts) {

				if (contact.thisCollider.CompareTag ("AIRPLANECOLLIDER")) {
					bool enableSparkles = wheelsManager.anyHitsGround () ? IAS > 80 : true;
					destroyAircraft.updateSparkePosition (index, contact.point, enableSparkles);	
				} else if (contact.otherCollider.CompareTag ("AIRPLANECOLLIDER")) {
					bool enableSparkes = wheelsManager.anyHitsGround () ? IAS > 80 : true;
					destroyAircraft.updateSparkePosition (index, contact.point, enableSparkes);
				}

				index++;
			}
		}
	}
}
