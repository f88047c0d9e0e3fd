/*
 * Turns pilot input and the rigidbody's own motion into forces on every physics step. It samples
 * point velocities at reference transforms under _refs, derives forward speed, IAS and drag, then
 * applies damping, drag, stabiliser, aileron, elevator, rudder and brake forces at those points.
 * Start must run first, because it finds those transforms, sets the centre of mass and scales the
 * inertia tensor. Ground, throttle and brake flags are public and FixedUpdate only reads them. A
 * takeoff counter arms a forced-landing mode that freezes vertical and angular motion and levels
 * the roll after touchdown.
 */
using UnityEngine;

public class TGPlaneControl : MonoBehaviour
{
	public Vector3 inertiaTensors;

	public float Speed;

	[HideInInspector]
	public int StallSpeedWarning;

	public int IAS;

	public float altimeterAltitude;

	/// <summary>
	/// Static, so one correction is shared by every instance; Update subtracts it from world height
	/// to give altimeterAltitude.
	/// </summary>
	[HideInInspector]
	public static float altimeterCorrection;

	public float VerticalSpeed;

	[HideInInspector]
	public Transform LAileron;
	[HideInInspector]
	public Transform RAileron;

	public float aileronForce;

	/// <summary>
	/// Divisor in the elevator force scale; it is an int and must be nonzero, or the elevator force
	/// becomes infinite or NaN.
	/// </summary>
	public int elevatorThreshold;

	[HideInInspector]
	public Transform elevatorActionPoint;
	public float elevatorForce;


    [HideInInspector]
    public Transform rudderActionPoint;
    public float rudderForce;

    [HideInInspector]
	public Transform vertStabActionPoint;
	public float vertStabForce;

	public float horizStabDamp;

	public float aileronDamp;

	public float forwardStab;

	public float parasitDrag;

	[HideInInspector]
	public float dragCoeff;

	/// <summary>
	/// Multiplies the drag-curve value; 1 leaves CurveDrag's output unchanged.
	/// </summary>
	[HideInInspector]
	public float dragOnMachSpeed = 1f;

	[HideInInspector]
	public Transform A1;
	[HideInInspector]
	public Transform A2;
	[HideInInspector]
	public Vector3 FusAero;
	[HideInInspector]
	public Vector3 FusAero2;
	[HideInInspector]
	public float FusAeroX;
	[HideInInspector]
	public float FusAeroY;
	[HideInInspector]
	public float FusAeroY2;
	[HideInInspector]
	public float FusAeroZ;
	[HideInInspector]
	public Vector3 wingAero;
	[HideInInspector]
	public float winAeroY;
	[HideInInspector]
	public Vector3 wingAero2;
		[HideInInspector]
	public float winAeroY2;
		
    public AnimationCurve CurveDrag;

	[HideInInspector]
	public float AngleOfAttack;

	[HideInInspector]
	public Transform Cog;

	/// <summary>
	/// Scratch vector reused for every force in FixedUpdate; each block overwrites all three
	/// components before applying it.
	/// </summary>
	private Vector3 desloc = Vector3.zero;

	[HideInInspector]
	public bool grounded = true;

	[HideInInspector]
	public bool GearDwn;

	[HideInInspector]
	public bool isRGear;

	public Transform steerWheel;

	public bool isTailWheel;

	public float maxSteerAngle;

	public float aeroBrake;

	[HideInInspector]
	public bool aerobrakeon;

	[HideInInspector]
	public float trimInput;

	public bool wheelon;
		
	private Rigidbody myBody;
		
	[HideInInspector]
	public AirplaneController airplaneController;

    [HideInInspector]
	public float throttle;

	[HideInInspector]
	public bool alreadyTakeOff;

	/// <summary>
	/// Counts fixed steps: it rises while airborne and falls during the forced landing.
	/// </summary>
	private int ctdTakeoff;

	private bool forceLanding;

	private bool ajustXLanding;

	private bool ajustZLanding;

	private bool haveSpoiler;

  
	private Vector3 auxLanding = Vector3.zero;

	private Transform myTransform;

	private GameObject pilotHead;
	
	private void Start()
	{
		myTransform = GetComponent<Transform>();
		airplaneController = GetComponent<AirplaneController>();
		haveSpoiler = GetComponent<TGAircraftInfo>().haveSpoiler;		
		GearDwn = true;
		wheelon = false;
		myBody = GetComponent<Rigidbody>();
        // All three axes are built from the body's computed x inertia, each scaled by the matching
        // inertiaTensors component; e.g. x inertia 1000 with inertiaTensors (1, 2, 0.5) gives
        // (1000, 2000, 500).
        myBody.inertiaTensor = new Vector3(myBody.inertiaTensor.x * inertiaTensors.x, myBody.inertiaTensor.x * inertiaTensors.y, myBody.inertiaTensor.x * inertiaTensors.z);
		
		// Launches the aircraft along world z at the inspector Speed and keeps the existing x and
		// y velocity.
		myBody.velocity = new Vector3(myBody.velocity.x, myBody.velocity.y, Speed);
		
		// Each Find must succeed, because a missing child makes .transform throw and stops Start
		// before the centre of mass is set.
		A1 = myTransform.Find("_refs/A1").transform;
		A2 = myTransform.Find("_refs/A2").transform;
		LAileron = myTransform.Find("_refs/L_aileronPoint").transform;
		RAileron = myTransform.Find("_refs/R_aileronPoint").transform;
		elevatorActionPoint = myTransform.Find("_refs/elevatorPoint").transform;
		vertStabActionPoint = myTransform.Find("_refs/vertStabPoint").transform;
		Cog = myTransform.Find("Cog").transform;
		myBody.centerOfMass = Cog.localPosition;

		// Tail-wheel aircraft start rotated -15 degrees about local x and lowered 0.75 units
		// before any force is applied.
		if(isTailWheel)
		{
			myTransform.Rotate(-15, 0, 0);
			myTransform.Translate(0, -0.75f, 0);
		}


		// For WW2 aircraft the first child of Collider is moved and stretched to 5 units along
		// local z.
		if(FindObjectOfType<TGAircraftInfo>().aircraftType == TGAircraftBuilder.AircraftPadrao.WW2)
		{
			transform.Find("Collider").GetChild(0).transform.localPosition = new Vector3(0,1.05f,-1f);
            transform.Find("Collider").GetChild(0).transform.localScale = new Vector3(1,1,5f);
		}
    }
    
		
	private void AddCollision()
	{
		var creator = FindObjectOfType<TGAircraftCreator>();
		pilotHead = Cog.gameObject;
		pilotHead.AddComponent<BoxCollider>().isTrigger = true;
		pilotHead.GetComponent<BoxCollider>().size = new Vector3(2, 1, creator.eixoDistancia* 1.15f);
		pilotHead.GetComponent<BoxCollider>().center = new Vector3(0, creator.eixoDistancia / 10, creator.eixoDistancia / 9);
		if (FindObjectOfType<TGAircraftInfo>().aircraftType == TGAircraftBuilder.AircraftPadrao.Fighter)
		{
			pilotHead.GetComponent<BoxCollider>().size = new Vector3(2, 1, pilotHead.GetComponent<BoxCollider>().size.z + 5);
            pilotHead.GetComponent<BoxCollider>().center = new Vector3(0, pilotHead.GetComponent<BoxCollider>().center.y, pilotHead.GetComponent<BoxCollider>().center.z + 3);
        }		

		pilotHead.AddComponent<Rigidbody>().isKinematic = true;
		pilotHead.GetComponent<Rigidbody>().mass = 0;
	}

	private void FixedUpdate()
	{
			// Point velocities include rotation, so each sample depends on where it is taken; the
			// aileron samples feed the roll damping and A1 feeds the pitch damping below.
			FusAero = myBody.GetPointVelocity(A2.position);
			wingAero = myBody.GetPointVelocity(LAileron.position);
			wingAero2 = myBody.GetPointVelocity(RAileron.position);
			float leftAileronVerticalSpeed = myTransform.InverseTransformDirection(wingAero).y;
			float rightAileronVerticalSpeed = myTransform.InverseTransformDirection(wingAero2).y;
			FusAero2 = myBody.GetPointVelocity(A1.position);
			FusAeroX = myTransform.InverseTransformDirection(FusAero).x;
			FusAeroY = myTransform.InverseTransformDirection(FusAero).y;
			FusAeroY2 = myTransform.InverseTransformDirection(FusAero2).y;
			FusAeroZ = myTransform.InverseTransformDirection(FusAero).z;
			// Speed is the forward local velocity at A2, so it turns negative when moving
			// backwards, and every Speed-scaled force below then flips sign.
			Speed = FusAeroZ;
            // Truncated toward zero; e.g. Speed 50 gives 97.
            IAS = (int)(Speed * 1.94f);
			
			// CurveDrag is sampled at IAS, so its keys are in IAS units.
			dragCoeff = CurveDrag.Evaluate(IAS) * dragOnMachSpeed;
			VerticalSpeed = myBody.velocity.y;
			desloc.x = 0;
			// Opposes vertical motion at A1 and grows with speed; at Speed 50 the force is exactly
			// -FusAeroY2 * forwardStab.
			desloc.y = -(FusAeroY2) * forwardStab * (Speed / 50);
			desloc.z = 0;
			// None of these aerodynamic forces is applied during the forced landing.
			if(!forceLanding){
				myBody.AddForceAtPosition(myTransform.TransformDirection(desloc), A1.position);
				desloc.x = 0;
				// Each aileron point is damped by its own vertical speed, which resists rolling.
				desloc.y = -(leftAileronVerticalSpeed) * aileronDamp * (Speed / 30);
				desloc.z = 0;
				myBody.AddForceAtPosition(myTransform.TransformDirection(desloc), LAileron.position);
				desloc.x = 0;
				desloc.y = -(rightAileronVerticalSpeed) * aileronDamp * (Speed / 30);
				desloc.z = 0;
				myBody.AddForceAtPosition(myTransform.TransformDirection(desloc), RAileron.position);
				desloc.x = 0f;
				desloc.y = 0f;
				// For a given dragCoeff the drag is a fixed pull along -z, applied at the centre
				// of gravity so it adds no turning moment.
				desloc.z = -(parasitDrag) * (dragCoeff);
				myBody.AddForceAtPosition(myTransform.TransformDirection(desloc), Cog.position);
				// Sideways velocity at A2 is pushed back at the fin point, which turns the nose
				// into the airflow.
				desloc.x = -(FusAeroX) * vertStabForce;
				desloc.y = 0f;
				desloc.z = 0f;
				myBody.AddForceAtPosition(myTransform.TransformDirection(desloc), vertStabActionPoint.position);
				// Equal and opposite forces at the two aileron points make a pure roll; e.g.
				// aileronForce 100, full input and Speed 80 give +100 on the left and -100 on the
				// right.
				float rollForce = aileronForce * airplaneController.axisAileron * (Speed / 80);
				desloc.x = 0;
				desloc.y = rollForce;
				desloc.z = 0;
				myBody.AddForceAtPosition(myTransform.TransformDirection(desloc), LAileron.position);
				desloc.x = 0;
				desloc.y = -rollForce;
				desloc.z = 0;
				myBody.AddForceAtPosition(myTransform.TransformDirection(desloc), RAileron.position);
				desloc.x = 0;
				// Example: elevatorForce 200, input 0.5, Speed 60 and threshold 60 give -100 at
				// the elevator point.
				desloc.y = -elevatorForce * airplaneController.axisElevator * (Speed / elevatorThreshold);
				desloc.z = 0;
				myBody.AddForceAtPosition(myTransform.TransformDirection(desloc), elevatorActionPoint.position);
			}

			// Rudder authority is Speed/20 in the air and half that on the ground for tail-wheel
			// aircraft; nose-wheel aircraft on the ground get none and steer only with the wheel
			// below.
			if (grounded == false)
			{
				desloc.x = -rudderForce * airplaneController.axisRudder * (Speed / 20);
				desloc.y = 0f;
				desloc.z = 0f;
				myBody.AddForceAtPosition(myTransform.TransformDirection(desloc), vertStabActionPoint.position);
			}
			else if(isTailWheel)
			{
				desloc.x = -rudderForce * airplaneController.axisRudder * (Speed / 40);
				desloc.y = 0f;
				desloc.z = 0f;
				myBody.AddForceAtPosition(myTransform.TransformDirection(desloc), vertStabActionPoint.position);
			}

			if (aerobrakeon)
			{
				// With spoilers the aerobrake works at any time; without them it works only on the
				// ground.
				if(haveSpoiler)
				{
					desloc.x = 0;
					desloc.y = 0;
					desloc.z = (-aeroBrake) * (Speed / 50);
					myBody.AddForceAtPosition(myTransform.TransformDirection(desloc), A2.position);
				}else if(grounded == true){
					desloc.x = 0;
					desloc.y = 0;
					desloc.z = (-aeroBrake) * (Speed / 50);
					myBody.AddForceAtPosition(myTransform.TransformDirection(desloc), A2.position);
				}
			}

			// The wheel's yaw is set outright, not added up: full rudder gives maxSteerAngle, and
			// the sign is reversed for a tail wheel.
			if(!isTailWheel)
			{
				desloc.x = steerWheel.localEulerAngles.x;
				desloc.y = this.maxSteerAngle * airplaneController.axisRudder;
				desloc.z = steerWheel.localEulerAngles.z;
			    steerWheel.localEulerAngles = desloc;
			}
			else
			{
				desloc.x = steerWheel.localEulerAngles.x;
				desloc.y = -this.maxSteerAngle * airplaneController.axisRudder;
				desloc.z = steerWheel.localEulerAngles.z;
			    steerWheel.localEulerAngles = desloc;
			}

			// After more than 500 consecutive airborne steps the flight counts as a takeoff; a
			// touchdown resets the counter, and after a takeoff it starts the forced landing.
			if(!grounded){
				ctdTakeoff++;
				if(ctdTakeoff > 500)
					alreadyTakeOff = true;
			}else if(ctdTakeoff > 0){
				ctdTakeoff = 0;
				if(alreadyTakeOff)
				{
					forceLanding = true;
					ajustXLanding = ajustZLanding = true;
				}
			}

			// At or below 20% throttle the same speed-scaled brake pulls back at A2, and it adds
			// to the aerobrake when both apply.
			if(throttle <= 0.2f)
			{
				desloc.x = 0;
				desloc.y = 0;
				desloc.z = (-aeroBrake) * (Speed / 50);
				myBody.AddForceAtPosition(myTransform.TransformDirection(desloc), A2.position);
			}

			// Each step of the forced landing removes vertical and angular velocity, applies the
			// brake and eases the roll toward level.
			if(forceLanding){
				ctdTakeoff--;
				myBody.velocity = new Vector3(myBody.velocity.x, 0, myBody.velocity.z);
				desloc.x = 0;
				desloc.y = 0;
				desloc.z = (-aeroBrake) * (Speed / 50);
				myBody.AddForceAtPosition(myTransform.TransformDirection(desloc), A2.position);
				myBody.angularVelocity = Vector3.zero;
				float startx = transform.localEulerAngles.x;
				float startz = transform.localEulerAngles.z;
        		// Euler angles come as 0 to 360; this maps them to -180 to 180 so the magnitude is
        		// the tilt from level.
        		startx = startx > 180 ? startx - 360 : startx;
        		startz = startz > 180 ? startz - 360 : startz;
				float vx = Mathf.Abs(startx) / 100;
				float vz = Mathf.Abs(startz) / 100;
				auxLanding = transform.localEulerAngles;
				ajustXLanding = false;
				if(ajustXLanding){
					float pitch = auxLanding.x > 180 ? auxLanding.x - 360 : auxLanding.x;
					auxLanding.x += (pitch > 0 ? -vx : vx);
					if(vx < 0.1f ){
						ajustXLanding = false;
					}
				}
				// Moves roll toward zero by 1% of its size each step and stops once the tilt is
				// under 10 degrees; e.g. 30 degrees steps by 0.3, then by 0.297, and so on.
				if(ajustZLanding){
					float roll = auxLanding.z > 180 ? auxLanding.z - 360 : auxLanding.z;
					auxLanding.z += (roll > 0 ? -vz : vz);
					if(vz < 0.1f ){
						ajustZLanding = false;
					}
				}
				transform.localEulerAngles = auxLanding;
				// When levelling ends the takeoff state clears, so another 500 airborne steps are
				// needed to arm it again.
				if(!ajustXLanding && !ajustZLanding){
					alreadyTakeOff = false;
					forceLanding = false;
					ctdTakeoff = 0;
				}
			}

	}
	
	private void Update()
	{
        // Uses the shared static correction, so changing it through any instance shifts every
        // altimeter at once.
        altimeterAltitude = myTransform.position.y - altimeterCorrection;
    }

    public void updateAltimeterCorrection(float value)
    {
        altimeterCorrection = value;
    }
}
