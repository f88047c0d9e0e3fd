/*
 * Flies a helicopter rigidbody from the throttle and stick values read off TGAircraftFacade.
 * Update eases motorInput toward the throttle and spins PropellerRPM toward a target, which
 * StartEngine and engineStatus also set. FixedUpdate turns motorInput into lift and forward force,
 * turns stick and trim input into direct rotation of the transform, and pulls the body down in
 * proportion to its pitch. A 0.05 s timer raycasts below the craft to place ground smoke and set
 * Landing, and the collision callbacks keep isLanded current, which zeroes all stick input while
 * true. Other components read motorInput, PropellerRPM, engineRunning and myBody.
 */
using UnityEngine;
using System.Collections;

public class ChopperController : MonoBehaviour
{

    /// <summary>
    /// Downward force per degree of pitch in OtherPhysics, so 10 degrees gives 5000.
    /// </summary>
    private float StallMultiplier = 500F;
    /// <summary>
    /// Lift and forward force stop being added once local upward speed reaches this value.
    /// </summary>
    private float MaxRaisingSpeed = 20F;
    public float MaxYawSpeed = 1F;

    public float HelicopterSpeed;

    public bool engineRunning;

    [HideInInspector]
    public float motorInput;
    [HideInInspector]
    public float rollInput;
    [HideInInspector]
    public float yawInput;
    [HideInInspector]
    public float pitchInput;
    [HideInInspector]
    public float pitchRate;

    public float altitudeSpeed;
    private float fallG;
    /// <summary>
    /// Child marker whose local position, scaled by this transform's scale, becomes the rigidbody's
    /// centre of mass.
    /// </summary>
    private Transform COM;

    public float altitude;
    public float airSpeed;
    public float gyro;

    [HideInInspector]
    public float PropellerRPM;
    [HideInInspector]
    public float PropellerRPMNext;
    [HideInInspector]
    public float PropellerRPMIdle;
    /// <summary>
    /// While true, Update pins the RPM target at 20% of idle; StartEngine sets it and engineStatus
    /// clears it.
    /// </summary>
    [HideInInspector]
    private bool propellerIdle;
    public float deaccelerationYawSpeed = 500000;
    public float maxRPM;
    public bool Landing;
    public float engineBootTime = 2;
    /// <summary>
    /// engineStarterPressed keeps this between 0.05 and 0.12.
    /// </summary>
    private float minSound = 0.05f;

    public GameObject GroundSmoke;

    public float motorInputNext;

    public float rotationZ;

    [HideInInspector]
    public float yawHurricane;
    [HideInInspector]
    public float yawRudderTrim;
    [HideInInspector]
    public float yawFuelBalance;

    public LayerMask layerMaskNotCargo;

    private Vector3 f;
    private Vector3 r;
    private Vector3 u;
    [HideInInspector]
    public Rigidbody myBody;

    private bool TurningOff;

    private ParticleSystem groundSmokeParticle;

    /// <summary>
    /// Starts true; while true, Engine zeroes all stick and trim input.
    /// </summary>
    public bool isLanded = true;

    public ArrayList groundParticles;

    /// <summary>
    /// Set on the first loss of contact; until then OnCollisionEnter skips its delayed landing
    /// check.
    /// </summary>
    private bool isDepartured;

    // Use this for initialization
    void Start()
    {
        myBody = GetComponent<Rigidbody>();
        COM = GetComponentInChildren<TGCenterOfMass>().transform;

        PropellerRPM = 0;
        PropellerRPMIdle = 60;
        PropellerRPMNext = PropellerRPMIdle * 0.05f;
        // Each component is multiplied by local scale on its own, e.g. a marker at (0, 1, 2) with
        // scale 2 gives (0, 2, 4).
        myBody.centerOfMass = new Vector3(COM.localPosition.x * transform.localScale.x, COM.localPosition.y * transform.localScale.y, COM.localPosition.z * transform.localScale.z);
        StartEngine();
        // Ground smoke is refreshed every 0.05 s by timer, independent of frame rate.
        InvokeRepeating("SmokeInstantiating", 0.05f, 0.05f);        
    }

    public void StartEngine()
    {
        propellerIdle = true;
        // With idle at 60 the rotor first spins toward 12; after engineBootTime plus 0.5 s (2.5 s
        // by default), setEngineStatusToOn raises the target to idle.
        PropellerRPMNext = PropellerRPMIdle * 0.2f;
        Invoke("setEngineStatusToOn", engineBootTime + 0.5f);
    }

    private void setEngineStatusToOn()
    {
        engineStatus(true);
    }

    public void engineStatus(bool running)
    {
        engineRunning = running;
        // On aims the RPM at idle and off aims it at -1, and Update's spin-down lowers it from
        // there.
        PropellerRPMNext = running ? PropellerRPMIdle : -1;
        propellerIdle = false;
    }

    public void Update()
    {

        motorInputNext = Mathf.Clamp(TGAircraftFacade.throttle, 0, 1);
        // Squared speed over 9, e.g. 30 units/s gives 100.
        HelicopterSpeed = myBody.velocity.sqrMagnitude / 9;
        
        // Throttle rises slowly and falls fast: the step base is 0.005 when increasing and 0.1
        // when decreasing.
        float vvv = motorInputNext > motorInput ? 0.005f : 0.1f;
		// Until the rotor reaches idle RPM, motorInput is held at 0, so no lift is produced.
		if(PropellerRPM >= PropellerRPMIdle){ 
        // Gaps within twice the step snap to the target, and larger ones move by
        // step*deltaTime*10. At 0.02 s frames, rising adds 0.001 per frame, so 0 to 1 takes about
        // 20 s, while falling moves about 1 per second.
        if(Mathf.Abs(motorInput - motorInputNext) > vvv*2)
        {
            float a = vvv * Time.deltaTime* 10;
            motorInput = Mathf.Clamp(motorInput < motorInputNext ? motorInput + a : motorInput - a, 0, 1);
        }else
        {
            motorInput = motorInputNext;
        }
		}else{
		motorInput = 0;
		}
        if (engineRunning)
        {
            // Target RPM is motorInput times 100 but never below idle, so 0.3 still targets 60.
            PropellerRPMNext = motorInput * 100;
            PropellerRPMNext = PropellerRPMNext < PropellerRPMIdle ? PropellerRPMIdle : PropellerRPMNext;
        }
        
        
        
        


        // Spin rate is a constant 0.1 while running. Otherwise it is proportional to the current
        // RPM and floored at 0.01, and at that floor the target drops to -0.1.
        float v = engineRunning ? 0.1f : PropellerRPM / 100;
        v = v <= 0.01f ? 0.01f : v;
        if (v == 0.01f)
        {
            PropellerRPMNext = -0.1f;
        }
        // The boot phase overrides every target set above.
        if (propellerIdle)
        {
            PropellerRPMNext = PropellerRPMIdle * 0.2f;
        }
        // Scaled by frame time, e.g. 0.1 at a 0.02 s frame becomes 0.4 per frame.
        v = v * Time.deltaTime * 200;

        // Rising adds the full step but falling removes only a tenth, so spin-down is ten times
        // slower than spin-up.
        PropellerRPM = PropellerRPM < PropellerRPMNext ? PropellerRPM + v : PropellerRPM - v / 10f;

        // Within two steps of the target the RPM snaps onto it instead of stepping past it.
        PropellerRPM = Mathf.Abs(PropellerRPM - PropellerRPMNext) < v * 2 ? PropellerRPMNext : PropellerRPM;
        
    }
    public void FixedUpdate()
    {
        // Engine reads the inputs and rotates the transform before OtherPhysics adds the
        // pitch-dependent downward force.
        Engine();
        Propellers();
        OtherPhysics();
    }




    private void Engine()
    {
        altitudeSpeed = transform.InverseTransformDirection(myBody.velocity).y;		//takes the local-relative Y velocity of the helicopter.		
        // Aileron input is negated before it is used as roll.
        rollInput = -TGAircraftFacade.getAileronInput();
        pitchInput = TGAircraftFacade.getElevatorInput();
        yawInput = TGAircraftFacade.getRudderInput();

       
        if (engineRunning)
        {
            
            if (motorInput != 0)
            { 
        
                    // Power is applied only while local upward speed is below MaxRaisingSpeed.
                    if (altitudeSpeed < MaxRaisingSpeed)
                    {
                        // Lift along local up scales linearly with motorInput.
                        myBody.AddRelativeForce(Vector3.up * (TGAircraft.aircraft.MaxEnginePower * motorInput));

                        // The local x angle is mapped to -180..180, divided by 30 and clamped to
                        // 0..1. For example, 15 degrees gives half of MaxEnginePower forward, and
                        // any negative tilt gives none.
                        float aa = transform.eulerAngles.x;
                        aa = aa > 180 ? -(360 - aa) : aa;
                        aa = Mathf.Clamp(aa / 30, 0, 1);
                        myBody.AddRelativeForce(Vector3.forward * aa * TGAircraft.aircraft.MaxEnginePower);
                    }
               
            }
        }
        else
        {
            // With the engine off the stick is ignored, but the tilt correction and trim terms
            // below still apply.
            rollInput = 0;
            pitchInput = 0;
            yawInput = 0;
        }

        // Beyond 2.5 degrees of z tilt, stick yaw is halved and a counter term is added. Its sign
        // is -1 for 0..180 and +1 above, and its size is 3 times the tilt over 180, so 30 degrees
        // adds -0.5 and 330 adds +0.5.
        float za = transform.localEulerAngles.z;
        if (Mathf.Abs(za >= 180 ? 360 - za : za) > 2.5f)
        {
            float s = za >= 0 && za < 180 ? -1 : 1;
            za = za >= 0 && za < 180 ? za / 180.0f : (360.0f - za) / 180.0f;
            yawInput = yawInput / 2f;
            float ss = 1.0f * za * s * 3;
            yawInput += ss;
        }

        // The three trim offsets are added to both roll and yaw.
        rollInput += yawHurricane;
        yawInput += yawHurricane;
        rollInput += yawRudderTrim;
        yawInput += yawRudderTrim;
        rollInput += yawFuelBalance;
        yawInput += yawFuelBalance;

        // While in contact with something, every input is zeroed, trims included.
        if (isLanded)
        {
            rollInput = 0;
            pitchInput  = 0;
            yawInput = 0;
        }
        // TurningOff skips the rotation step entirely.
        if (TurningOff)
            return;

        // Each axis is clamped to -1..1, so the rotation below is at most one degree per axis per
        // physics step.
        yawInput = yawInput > 1 ? 1 : yawInput < -1 ? -1: yawInput;
        rollInput = rollInput > 1 ? 1 : rollInput < -1 ? -1 : rollInput;
        pitchInput = pitchInput > 1 ? 1 : pitchInput < -1 ? -1 : pitchInput;

        float s2 = transform.forward.z >= 0 ? 1 : -1;
        float sq = transform.forward.z >= 0 ? 1 : 1;
        s2 = sq;
        // Multiplying by the unit axes' components zeroes every other term, so f, r and u reduce
        // to roll about z, pitch about x and yaw about y. Rotate applies them in local space in
        // that order.
        f = new Vector3(Vector3.forward.x * (transform.forward * -rollInput).x,Vector3.forward.y * (transform.forward * -rollInput).y, sq * rollInput * sq);
        r = new Vector3(s2 * pitchInput * s2, Vector3.right.y * (transform.right * pitchInput).y, Vector3.right.z * (transform.right * pitchInput).z);
        u = new Vector3(Vector3.up.x * (transform.up * yawInput).x, Vector3.up.y * (transform.up * yawInput).y, Vector3.up.z * (transform.up * yawInput).z);
        transform.Rotate(f);
        transform.Rotate(r);
        transform.Rotate(u);
        
    }

    public void engineStarterPressed(bool pressed)
    {
        if (!pressed)
        {
            // Each release call lowers minSound by 0.001 down to 0.05, and each press call raises
            // it by 0.001 up to 0.12.
            minSound = minSound > 0.05f ? minSound - 0.001f : 0.05f;
        }
        else
        {
            minSound += 0.001f;
            minSound = minSound > 0.12f ? 0.12f : minSound;
        }
    }



    private void Propellers()
    {
    }

    private void OtherPhysics()
    {
        //////////////////////////HELICOPTERS FALLS FORWARD OR BACKWARD WHEN NOT BALANCED/////////////////////////
        if (transform.localEulerAngles.x < 180)
        {
            // The local x angle becomes a signed pitch, e.g. 350 becomes -10.
            pitchRate = transform.localEulerAngles.x;
        }
        else
        {
            pitchRate = transform.localEulerAngles.x - 360;
        }
        // The world-down force grows with the size of the pitch whatever its sign, so 10 degrees
        // either way gives 5000.
        fallG = Mathf.Abs(pitchRate) * StallMultiplier;
        myBody.AddForce(-Vector3.up * fallG);

    }

    

    private void SmokeInstantiating()
    {
        //activating smoke from “start” to “down”
        if (engineRunning)
        {
            if (groundParticles == null)
            {
                groundParticles = new ArrayList();
            }

            Quaternion r = Quaternion.identity;
            r.eulerAngles = new Vector3(0, Random.Range(0f, 355.5f), 0);
            RaycastHit hit;      //to detect ground    
            // The ray starts 0.1 above the pivot and runs 20 units along the craft's local down,
            // limited to layerMaskNotCargo.
            Vector3 forward = transform.position;
            forward.y += 0.1f;

            // Quality levels 0 and 1 get no smoke and report Landing as false.
            if (QualitySettings.GetQualityLevel() > 1)
            {
                // Levels 2 and 3 update the smoke on about one tick in four, and higher levels on
                // one in two.
                int random = QualitySettings.GetQualityLevel() == 3 || QualitySettings.GetQualityLevel() == 2 ? 4 : 2;
                if (Physics.Raycast(forward, transform.TransformDirection(-Vector3.up), out hit, 20f, layerMaskNotCargo))
                {
                    if (GroundSmoke != null && Random.Range(0, random) == 0)
                    {
                        // Throttle is floored at 0.1, so emission lies between 2 and 4 at idle and
                        // between 20 and 40 at full throttle.
                        float m = motorInput <= 0.1f ? 0.1f : motorInput;
                        float min = 20 * m;
                        float max = 40 * m;
                        // One smoke instance is created at the first hit and is reused, being
                        // moved to each new hit point.
                        if (groundSmokeParticle == null)
                        {
                            GameObject smoke = Instantiate(GroundSmoke, hit.point, GroundSmoke.transform.rotation) as GameObject;
                            
                            groundSmokeParticle = smoke.GetComponent<ParticleSystem>();
                        }
                        if(!groundSmokeParticle.isPlaying)
                        {
                            groundSmokeParticle.Play();
                        }

                        // Closer ground gives faster particles: 4 units from the ground yields d =
                        // 16 and a start speed of 8.
                        float d = 20f - Vector3.Distance(forward, hit.point);

                        // Random.Range on ints returns 3 or 4, so the size is 3 or 4 times m.
                        groundSmokeParticle.startSize = m * Random.Range(3, 5);
                        groundSmokeParticle.startSpeed = d/2;
                        
                        
                        groundSmokeParticle.SetEmissionRate(Random.Range(min, max));
                        groundSmokeParticle.transform.position = hit.point;
                    }
                    // Landing follows the ray hit even on ticks where the random check skipped the
                    // smoke update.
                    Landing = true;
                }
                else
                {
                    if(groundSmokeParticle != null && groundSmokeParticle.isPlaying)
                    {
                        groundSmokeParticle.Stop();
                    }
                    Landing = false;
                }
            }
            else
            {
                Landing = false;
            }
        }
        else if (groundSmokeParticle != null && groundSmokeParticle.isPlaying)
        {
            groundSmokeParticle.Stop();
        }

    }

    //for the helicopter to stablish on the ground, or change its position from down to up
    void OnCollisionEnter(Collision collision)
    {
        // Any contact counts as landed.
        isLanded = true;
        if (isDepartured)
        {
            // Only after a first departure, and at world height 50 or more, is checkLanded
            // restarted, so repeated contacts keep pushing it back by 3 s.
            if (transform.position.y >= 50)
            {
                CancelInvoke("checkLanded");
                Invoke("checkLanded", 3);
            }
        }
        
    }

    void OnCollisionExit(Collision collisionInfo)
    {
        isLanded = false;
        isDepartured = true;
    }
	
	//stabilise aircraft
	public void breakAircraft(){
		// One-off stop of linear and angular motion.
		myBody.velocity = Vector3.zero;
		myBody.angularVelocity = Vector3.zero;
	}

	public void stopafterland(){
		StartCoroutine(stopupdate());
		
	}

	/// <summary>
	/// Re-zeroes velocity every 0.05 s, and each pass starts a fresh coroutine, so it keeps going
	/// until this component's coroutines are stopped.
	/// </summary>
	IEnumerator stopupdate(){
		myBody.velocity = Vector3.zero;
		myBody.angularVelocity = Vector3.zero;
		yield return new WaitForSeconds(0.05f);
		StartCoroutine(stopupdate());
	}
}
