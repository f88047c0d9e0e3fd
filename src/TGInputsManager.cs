/*
 * Reads buttons, keys and a joystick throttle axis every frame and turns them into aircraft,
 * camera, simulation-speed and debug actions through static calls on other aircraft classes. Every
 * button and dev-key check shares one cooldown timer. A check that fires resets that timer to 0.25
 * seconds, so later checks in the same frame fail and a held button repeats at most four times per
 * second of scaled time. Start has to run before Update because camera cycling reads the
 * CameraManager that Start finds.
 */
using UnityEngine;

public class TGInputsManager : MonoBehaviour
{
    //****** INPUT NAMES *****
    public static string inputAileron = "aileron";
    public static string inputElevator = "elevator";
    public static string inputAileronJoystick = "aileron joystick";
    public static string inputElevatorJoystick = "elevator joystick";
    public static string inputRudderJoystick = "rudder joystick";
    public static string inputThrottleJoystick = "throttle joystick";
    public static string inputRudder = "rudder";
    //**** BUTTONS ******
    public static string inputCamera = "Camera";
    public static string inputGear = "Gear";
    public static string inputFlapIncrease = "Increase Flap";
    public static string inputFlapDecrease = "Decrease Flap";
    public static string inputSpoiler = "Spoiler";
    public static string inputThrottleMax = "Throttle Max";
    public static string inputThrottleMin = "Throttle Min";
    public static string inputThrottleReverseMax = "Throttle Reverse Max";
    public static string inputSimulationTimeIncrease = "Simulation Time Increase";
    public static string inputSimulationTimeDecrease = "Simulation Time Decrease";
    //******* INPUTS DEV *******
    public static string inputWindowFlickTest = "Window Flick Test";
    public static float verticalTilt, horizontalTilt, sensivityJoystick;
    private CameraManager cameraManager;
    private int indiceCamera;
    /// <summary>
    /// time counts down in scaled seconds and is the shared cooldown that checkButton and
    /// testInputDev both read and reset.
    /// </summary>
    private float time, nextTime = 0.25f;
    // Use this for initialization
    void Start()
    {
        cameraManager = FindObjectOfType<CameraManager>();
    }

    // Update is called once per frame
    void Update()
    {
        time -= Time.deltaTime;

        // Checks run in this order, so when several buttons are held together only the first one
        // listed fires this frame.
        if (checkButton(inputCamera))
        {
            // Wraps around the camera count: with three cameras the index goes 0, 1, 2, 0.
            indiceCamera = (indiceCamera + 1 >= cameraManager.order.Length) ? 0 : indiceCamera + 1;
            TGAircraftFacade.changeCamera((TGAircraftFacade.Cameras)indiceCamera);
        }

        if (checkButton(inputSpoiler))
        {
            TGAircraftFacade.changeSpoiler();
        }

        if (checkButton(inputGear))
        {
            TGAircraft.aircraft.gearManager.tryingToSetGear();
        }

        if (checkButton(inputFlapIncrease))
        {
            TGAircraftFacade.nextFlap();
        }

        if (checkButton(inputFlapDecrease))
        {
          TGAircraftFacade.previousFlap();
        }

        if (testInputDev("k"))
        {
            TGWindowFlick.forceWindowNow = !TGWindowFlick.forceWindowNow;
        }

        if (testInputDev("h"))
        {
            TGHidePilot.switchPilotVisualization();
        }

        if (checkButton(inputThrottleMax))
        {
            setThrottle(1);
        }

        if (checkButton(inputThrottleMin))
        {
            setThrottle(0);
        }

        if (checkButton(inputThrottleReverseMax))
        {
            setThrottle(TGAircraftFacade.MAX_POWER_REVERSE);
        }

        if (checkButton(inputSimulationTimeIncrease))
        {
            // Time.deltaTime is scaled by timeScale, so a larger timeScale also makes the shared
            // cooldown run out faster in real time.
            Time.timeScale *= 2;
        }

        if (checkButton(inputSimulationTimeDecrease))
        {
            Time.timeScale /= 2;

        }

        float thatrottleFromJoystick = Input.GetAxis(inputThrottleJoystick);
        // Maps the axis range -1..1 to throttle 1..0, so -1 gives 1 and 1 gives 0; a raw reading
        // of exactly 0 stays 0 and counts as no joystick input.
        thatrottleFromJoystick = (thatrottleFromJoystick == 0) ? 0 : (-thatrottleFromJoystick + 1) / 2;
      
        // Only a non-zero joystick value overwrites the throttle, so while the stick reads exactly
        // 0 the buttons and the HUD keep control.
        if (thatrottleFromJoystick != 0)
        {
            TGAircraftFacade.throttle = thatrottleFromJoystick;
        }
    }

    // Through the HUD's throttle, which takes it and moves its slider and the reverse with it.
    private void setThrottle(float value)
    {
        HUDThrottle hudThrottle = FindObjectOfType<HUDThrottle>();
        hudThrottle.slider.value = value;
        // Called after the value is set so the HUD handler runs with the new slider position.
        hudThrottle.onValueChange();
    }

    private bool testInputDev(string key)
    {
        // GetKeyUp fires on release, so a dev key acts once per press, and it still waits on the
        // shared cooldown.
        bool result = Input.GetKeyUp(key) && time <= 0;
        time = (result ? nextTime : time);
        return result;
    }

    private bool checkButton(string button)
    {
        // GetButton stays true while the button is held, so holding it retriggers the action each
        // time the cooldown expires.
        bool result = Input.GetButton(button) && time <= 0;
        time = (result ? nextTime : time);
        return result;
    }
}
