/*
 * Animates the visible control surfaces and moving parts of a fixed-wing aircraft model once the
 * aircraft is placed in the scene. aircraftOnScene cuts the model's single imported take into
 * named clips, schedules a one-time capture of each surface's rest rotation, and schedules
 * accelerometer calibration. From then on FixedUpdate eases the inputs, works out spoiler travel
 * and re-poses every surface from its rest rotation, while Update moves the shadow each frame. The
 * spoiler setters keep spoilersON and TGAircraft.aircraft.spoilersOn equal.
 */
using UnityEngine;
using System.Collections;


public class AirplaneController : TGAircraftDependency
{
    public bool spoilersON;
    public float hudRudderAxisTrim;
    public float hudElevatorTrim;
    public float hudFuelBalance;

    private ArrayList aircraftRigidybody;

    //Used for play ign animation
    public GameObject[] aileronsLeft;
    public GameObject[] aileronsRight;
    public GameObject[] elevatorsLeft;
    public GameObject[] elevatorsRight;
    public GameObject[] rudders;
    public GameObject[] spoilersLeft;
    public GameObject[] spoilersRight;
    /// <summary>
    /// animationNames[i] pairs with animationTimes[i], a clip name and its playback speed, so
    /// animationTimes needs at least as many entries as animationNames.
    /// </summary>
    public string[] animationNames;
    public float[] animationTimes;

    /// <summary>
    /// Rest rotations captured once by updateFirstRotations; each surface is re-posed from these,
    /// so deflections never add up from step to step.
    /// </summary>
    private Vector3[] aileronsLeftFirstRotation;
    private Vector3[] aileronsRightFirstRotation;
    private Vector3[] elevatorsLeftFirstRotation;
    private Vector3[] elevatorsRightFirstRotation;
    private Vector3[] ruddersFirstRotation;
    private Vector3[] spoilersLeftFirstRotation;
    private Vector3[] spoilersRightFirstRotation;

    public Vector3 aileronAxis;
    public Vector3 elevatorAxis;
    public Vector3 rudderAxis;
    public Vector3 spoilersAxis;

    public float surfaceMaxAngle;
    public float rudderMaxAngle;
    public float spoilerMaxAngle;

    public float axisAileron;
    public float axisRudder;
    public float axisElevator;
    float axisSpoilerLeft;
    float axisSpoilerRight;
    float maxSpoilerAmplitude;

    public GameObject terreno;

    /// <summary>
    /// Targets that FixedUpdate eases the axis fields toward; only inputAileron is clamped, to
    /// -1..1.
    /// </summary>
    public float inputAileron = 0;
    public float inputElevator = 0;
    public float inputRudder = 0;
    // vindos do trim
    public float elevatorLeftPlusDeflection = 0;
    public float elevatorRightPlusDeflection = 0;

    public float rudderLeftPlusDeflection = 0;
    public float rudderRightPlusDeflection = 0;

    // vindos do Hardware 
    public Vector3 aircraftDesloc;

    private ShadowManager shadowManager;

    public override void aircraftOnScene()
    {
        aircraftRigidybody = new ArrayList();
        aircraftRigidybody.Add(gameObject.GetComponent<Rigidbody>());

        Rigidbody[] childRigidbodies = gameObject.GetComponentsInChildren<Rigidbody>();
        for (int i = 0; i < childRigidbodies.Length; i++) aircraftRigidybody.Add(childRigidbodies[i]);

        TGAircraft.aircraft.spoilersOn = spoilersON;

        // Menu scenes, meaning any scene whose name contains "menus" in any case, only build the
        // clips and play Gear; other scenes also schedule rewindAllAnim one second later.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.ToLower().IndexOf("menus") >= 0)
            createAnimationforMenu();
        else
        {
            createAnimations();
            Invoke("rewindAllAnim", 1);
        }

        // Repeats every 0.1 s but cancels itself on its first run, so the rest rotations are
        // captured once, 0.1 s after the aircraft appears.
        InvokeRepeating("updateFirstRotations", 0.1f, 0.1f);
        // Two seconds in, the current filtered acceleration becomes the neutral tilt.
        Invoke("calibrateAccelerometer", 2);

        shadowManager = FindObjectOfType(typeof(ShadowManager)) as ShadowManager;
    }

    public void createAnimationforMenu()
    {
        Animation animation = gameObject.GetComponentInChildren<Animation>();
        createAnimations();
        animation.Play("Gear");
    }

    private void calibrateAccelerometer()
    {
        CalibrationManager.Calibrate();
    }


    /// <summary>
    /// Cuts frames keyInit to keyFinal of "Take 001" into a new blended clip on the given layer,
    /// left at weight 0 and stopped so nothing shows until it is played.
    /// </summary>
    private void createClip(Animation anim, string name, int keyInit, int keyFinal, float speed, int layer, WrapMode mode)
    {
        anim.AddClip(anim["Take 001"].clip, name, keyInit, keyFinal);
        anim[name].wrapMode = mode;
        anim[name].weight = 0;
        anim[name].layer = layer;
        anim[name].blendMode = AnimationBlendMode.Blend;
        anim[name].enabled = true;
        anim[name].speed = speed;
        anim.Stop(name);
    }

    private void createAnimations()
    {
        Animation animation = gameObject.GetComponentInChildren<Animation>();
        animation["Take 001"].weight = 0;
        animation["Take 001"].blendMode = AnimationBlendMode.Blend;
        animation["Take 001"].layer = 0;

        animation.Play("Take 001");

        // Frames 0–2 become an additive loop at full weight on layer 0; the one-shot clips sit on
        // layers 1 and up.
        createClip(animation, "Loop", 0, 2, 1, 0, WrapMode.Loop);
        animation["Loop"].wrapMode = WrapMode.Loop;
        animation["Loop"].blendMode = AnimationBlendMode.Additive;
        animation["Loop"].weight = 1;
        animation.Play("Loop");

        int beginKey = 3;
        for (int i = 0; i < animationNames.Length; i++)
        {
            // Clip i spans beginKey to 30(i+1)−1 on layer i+1, so the first covers frames 3–29
            // (0–2 belong to the loop), the second 30–59 and the third 60–89.
            createClip(animation, animationNames[i], beginKey, ((30 * (i + 1)) - 1), animationTimes[i], i + 1, WrapMode.Once);
            beginKey = 30 * (i + 1);
        }
    }

    /// <summary>
    /// Gives Flaps, Gear, Reverse and Wing normalizedTime 1 and speed -0.01 and restarts them, so
    /// each of these clip names must exist; updateTimes follows one second later.
    /// </summary>
    private void rewindAllAnim()
    {
        Animation animation = gameObject.GetComponentInChildren<Animation>();

        animation["Flaps"].normalizedTime = 1;
        animation["Flaps"].speed = -0.01f;
        animation.Stop("Flaps");
        animation.Play("Flaps");

        animation["Gear"].normalizedTime = 1;
        animation["Gear"].speed = -0.01f;
        animation.Stop("Gear");
        animation.Play("Gear");

        animation["Reverse"].normalizedTime = 1;
        animation["Reverse"].speed = -0.01f;
        animation.Stop("Reverse");
        animation.Play("Reverse");

        animation["Wing"].normalizedTime = 1;
        animation["Wing"].speed = -0.01f;
        animation.Stop("Wing");
        animation.Play("Wing");


        Invoke("updateTimes", 1f);


    }

    private void updateTimes()
    {
        Animation animation = gameObject.GetComponentInChildren<Animation>();

        // Retries every 0.2 s until the Animation and all four named states exist, then sets each
        // state's time to 0 and restores every clip's configured speed.
        if (animation == null)
        {
            Invoke("updateTimes", 0.2f);
            return;
        }

        AnimationState[] animationState = new AnimationState[4];
        animationState[0] = animation["Flaps"];
        animationState[1] = animation["Gear"];
        animationState[2] = animation["Reverse"];
        animationState[3] = animation["Wing"];

        for (int i = 0; i < animationState.Length; i++)
        {
            if (animationState[i] == null)
            {
                Invoke("updateTimes", 0.2f);
                return;
            }
            animationState[i].normalizedTime = 0;
        }

        for (int i = 0; i < animationNames.Length; i++)
            animation[animationNames[i]].speed = animationTimes[i];
    }

    void Update()
    {
        shadowManager.updateShadowPosition();
    }

    void FixedUpdate()
    {
        // Null until updateFirstRotations runs, which always assigns at least an empty array here,
        // so surfaces stay untouched for the first 0.1 s.
        if (aileronsLeftFirstRotation != null)
        {            
            //Elevator
            axisElevator = Mathf.Lerp(axisElevator, inputElevator, Time.deltaTime * 5);
            //Aileron
            float inputAileronClamp = Mathf.Clamp(inputAileron, -1, 1);
            // Each axis covers a fixed share of the remaining gap per step: with a 0.02 s step the
            // factor is 0.1, so moving from 0 toward 1 it reads 0.1, 0.19, 0.271.
            axisAileron = Mathf.Lerp(axisAileron, inputAileronClamp, Time.deltaTime * 5);
            //Rudder
            axisRudder = Mathf.Lerp(axisRudder, inputRudder, Time.deltaTime * 5);

            // Left and right ailerons get opposite angles: axisAileron 0.5 with surfaceMaxAngle 20
            // gives -10° on the left and +10° on the right.
            moveControlSurface(aileronsLeft,    aileronsLeftFirstRotation,      aileronAxis,    -axisAileron    * surfaceMaxAngle);
            moveControlSurface(aileronsRight,   aileronsRightFirstRotation,     aileronAxis,    +axisAileron    * surfaceMaxAngle);
            // Rudder pieces at even indices use the left trim and odd ones the right: axisRudder
            // 0.5, left trim 0.1 and rudderMaxAngle 30 give (0.5+0.1)×30 = 18°.
            moveControlSurfaceRudder(rudders,   ruddersFirstRotation,           rudderAxis,
                                                axisRudder * rudderMaxAngle + rudderLeftPlusDeflection * rudderMaxAngle,
                                                axisRudder * rudderMaxAngle + rudderRightPlusDeflection * rudderMaxAngle);

            moveControlSurface(elevatorsLeft,   elevatorsLeftFirstRotation,     elevatorAxis,
                                                axisElevator * surfaceMaxAngle + elevatorLeftPlusDeflection * surfaceMaxAngle);

            moveControlSurface(elevatorsRight,  elevatorsRightFirstRotation,    elevatorAxis,
                                                axisElevator * surfaceMaxAngle + elevatorRightPlusDeflection * surfaceMaxAngle);

            
            
            // Spoilers open by 0.01 per step while on and close by 0.02 per step while off.
            axisSpoilerLeft = spoilersON? axisSpoilerLeft + 0.01f : axisSpoilerLeft - 0.02f;
            axisSpoilerRight = spoilersON? axisSpoilerRight + 0.01f : axisSpoilerRight - 0.02f;

            // On the ground with a roll input of at least 0.2, the left spoiler gains 0.05 per
            // step when axisAileron is negative and the right one when it is positive; with
            // spoilers off that is a net 0.03 per step, so one side still deploys.
            if (Mathf.Abs(axisAileron) >= 0.2f && TGAircraft.aircraft.wheelsManager.isGrounded())
            {
                axisSpoilerLeft = axisAileron < 0 ? axisSpoilerLeft + 0.05f : axisSpoilerLeft;
                axisSpoilerRight = axisAileron > 0 ? axisSpoilerRight + 0.05f : axisSpoilerRight;
            }

            // The cap climbs by 0.1 per step toward 1 while spoilers are on and falls by 0.1
            // toward a floor of 0.8 when off; from its initial 0 it jumps straight to 0.8 when
            // off.
            maxSpoilerAmplitude = spoilersON ? maxSpoilerAmplitude < 1 ? maxSpoilerAmplitude + 0.1f : 1 : maxSpoilerAmplitude > 0.8f ? maxSpoilerAmplitude - 0.1f : 0.8f;

            // Keeps each spoiler between 0 and the current cap, so a one-sided ground deflection
            // tops out at 0.8 while spoilersON is false.
            axisSpoilerLeft = axisSpoilerLeft >= maxSpoilerAmplitude ? maxSpoilerAmplitude : axisSpoilerLeft <= 0 ? 0 : axisSpoilerLeft;
            axisSpoilerRight = axisSpoilerRight >= maxSpoilerAmplitude ? maxSpoilerAmplitude : axisSpoilerRight <= 0 ? 0 : axisSpoilerRight;

            moveControlSurface(spoilersLeft, spoilersLeftFirstRotation, spoilersAxis, axisSpoilerLeft * spoilerMaxAngle);
            moveControlSurface(spoilersRight, spoilersRightFirstRotation, spoilersAxis, axisSpoilerRight * spoilerMaxAngle);
        }
    }




    //**** MÉTODOS DE ANIMAÇÃO DA AERONAVE ****//

    public void moveControlSurfaceRudder(GameObject[] surface, Vector3[] firstRotation, Vector3 axis, float deflectionLeft, float deflectionRight)
    {
        if (surface == null || firstRotation == null) return;
        if (surface.Length == 0 || firstRotation.Length == 0) return;

        // Same reset-then-rotate as moveControlSurface, but alternates left and right deflection
        // by index parity; firstRotation needs an entry for each surface.
        for (int i = 0; i < surface.Length; i++)
        {
            Transform t = surface[i].transform;
            t.localEulerAngles = firstRotation[i];
            if (i % 2 == 0) t.Rotate(axis, deflectionLeft);
            else t.Rotate(axis, deflectionRight);
        }
    }


    /// <summary>
    /// Both setters do the same thing; FixedUpdate reads spoilersON on its next step.
    /// </summary>
    public void setSpoilerHud(bool status)
    {
        spoilersON = status;
        TGAircraft.aircraft.spoilersOn = spoilersON;
    }

    public void setSpoilerOn(bool state)
    {
        spoilersON = state;
        TGAircraft.aircraft.spoilersOn = spoilersON;
    }


    /// <summary>
    /// Each surface is set back to its rest rotation and then rotated deflection degrees about axis
    /// in local space, so the pose depends only on the current deflection.
    /// </summary>
    public void moveControlSurface(GameObject[] surface, Vector3[] firstRotation, Vector3 axis, float deflection)
    {
        if (surface == null || firstRotation == null) return;
        if (surface.Length == 0 || firstRotation.Length == 0) return;

        for (int i = 0; i < surface.Length; i++)
        {
            Transform t = surface[i].transform;
            t.localEulerAngles = firstRotation[i];
            t.Rotate(axis, deflection);
        }
    }

    void initVetor(GameObject[] surface, Vector3[] fisrt)
    {
        if (surface != null && surface.Length > 0)
        {
            fisrt = new Vector3[surface.Length];
            for (int i = 0; i < surface.Length; i++)
                fisrt[i] = surface[i].transform.localEulerAngles;
        }
    }

    private void updateFirstRotations()
    {
        CancelInvoke("updateFirstRotations");
        // Assigned first, even with no left ailerons, because FixedUpdate waits for this field to
        // be non-null.
        aileronsLeftFirstRotation = new Vector3[0];
        if (aileronsLeft != null && aileronsLeft.Length > 0)
        {
            aileronsLeftFirstRotation = new Vector3[aileronsLeft.Length];
            for (int i = 0; i < aileronsLeft.Length; i++)
                aileronsLeftFirstRotation[i] = aileronsLeft[i].transform.localEulerAngles;
        }

        if (aileronsRight != null && aileronsRight.Length > 0)
        {
            aileronsRightFirstRotation = new Vector3[aileronsRight.Length];
            for (int i = 0; i < aileronsRight.Length; i++)
                aileronsRightFirstRotation[i] = aileronsRight[i].transform.localEulerAngles;
        }

        if (elevatorsLeft != null && elevatorsLeft.Length > 0)
        {
            elevatorsLeftFirstRotation = new Vector3[elevatorsLeft.Length];
            for (int i = 0; i < elevatorsLeft.Length; i++)
                elevatorsLeftFirstRotation[i] = elevatorsLeft[i].transform.localEulerAngles;
        }

        if (elevatorsRight != null && elevatorsRight.Length > 0)
        {
            elevatorsRightFirstRotation = new Vector3[elevatorsRight.Length];
            for (int i = 0; i < elevatorsRight.Length; i++)
                elevatorsRightFirstRotation[i] = elevatorsRight[i].transform.localEulerAngles;
        }

        if (rudders != null && rudders.Length > 0)
        {
            ruddersFirstRotation = new Vector3[rudders.Length];
            for (int i = 0; i < rudders.Length; i++)
                ruddersFirstRotation[i] = rudders[i].transform.localEulerAngles;
        }

        if (spoilersLeft != null && spoilersLeft.Length > 0)
        {
            spoilersLeftFirstRotation = new Vector3[spoilersLeft.Length];
            for (int i = 0; i < spoilersLeft.Length; i++)
                spoilersLeftFirstRotation[i] = spoilersLeft[i].transform.localEulerAngles;
        }

        if (spoilersRight != null && spoilersRight.Length > 0)
        {
            spoilersRightFirstRotation = new Vector3[spoilersRight.Length];
            for (int i = 0; i < spoilersRight.Length; i++)
                spoilersRightFirstRotation[i] = spoilersRight[i].transform.localEulerAngles;
        }
    }
}
