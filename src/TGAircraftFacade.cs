using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Random = System.Random;

/// <summary>
/// Basic Aircraft Manager, contains all external commands to control the aircraft. 
/// </summary>
public class TGAircraftFacade : MonoBehaviour 
{
    #region AIRCRAFT RELATED VARIABLES

    public static AircraftPadrao    aircraftType;
    public        AircraftPadrao typeAircraft;


    public bool simulateAircraft = true;

    /// <summary>
    /// Avaliable standard aircraft type
    /// </summary>
    public enum AircraftPadrao
    {
        Cessna,
        Fighter,
        Jato,
        WW2,
        Helicopter
    }


    public enum Cameras
    {
        clear           = 0,
        cockpit         = 1,
        orbit           = 2,
        rudder          = 3,
        gear            = 4,
        cinematics      = 5,
        turbine         = 6,
        wing            = 7,
        tower           = 8,
    }

    public enum Lights
    {
        Landing     = 0,
        SeatBelt    = 1,
        Navigation  = 2,
        Transponder = 3,
        Strobe      = 4,
        NoSmoke     = 5
    }

    public static string missionStartingAirport = "ASDFGH";
    public static string missionEndingAirport = "ASDFGH";

    public HUDControls myHudControl;                                                                   // reference to the HUD controls
    public static float MAX_POWER_REVERSE;                                                             // store the max power reverse that this vehicle can use
    public static float magnitudeRigidBody;                                                            // magnitude of rigid body
    private static int[] flaps;                                                                        // flaps in current aircraft type.
    public static float throttle;                                                                      // throttle value from 0-1
    public static Transform aircraftTransform;                                                         // transform of aircraft, to be used in other scripts
    public static float verticalSpeed;                                                                 // vertical speed
    public static Rigidbody aircraftRigidBody;                                                         // rigid body aircraft, to be used in other scripts
    public static float IAS;                                                                           // indicated airspeed
    public static float altimeterAltitude;                                                             // altimeter (feet)
    public static bool tiresBrake;                                                                     // bool, true: tires is braking
    public static bool clickAbleToOrbit;                                                               // when fences of destroyed, this static var is setted true
    public static int[] autoPilotMinMaxAltitude;                                                       // vetor = {min,max}
    public static int[] autoPilotMinMaxSpeed;                                                          // vetor = {min,max}
    public static int[] autoPilotMinMaxVerticalSpeed;                                                  // vetor = {min,max}
    public static float distanceToAirport;                                                             // distance to airport on final flight
    public static float windDirection;                                                                 // wind direction
    public static float windSpeed;                                                                     // direction speed
    public static float turbulence;                                                                    // turbulence force
    static bool missionCompleted;                                                                      // cashed bool that tell if mission was complete
    public static bool isCockpitCamera;                                                                 // bool to know if cockpit is on or not
    public static bool isUsingAcelerometer;                                                             // enable joystick tilt control
    #endregion

    public static Cameras cameraSelected;                       // current camera index

    public static FSMissionController fsM;
    public static HUDControls hudControls;

    private void Start()
    {
        // initial variable setup
        MAX_POWER_REVERSE   = 0f;
        magnitudeRigidBody  = 0f;
        throttle            = 0f;
        verticalSpeed       = 0f;
        IAS                 = 0f;
        altimeterAltitude   = 0f;
        tiresBrake          = false;
        clickAbleToOrbit    = false;
        distanceToAirport   = 0f;
        missionCompleted    = false;
        isCockpitCamera     = false;
        isUsingAcelerometer = false;
        if (TGAircraft.aircraft != null)
            TGAircraft.aircraft.reverseManager.setReverseStatus(false);
        hudControls           = myHudControl;

        if (simulateAircraft)
        { 
            GameObject emptyGameObject = new GameObject("Aircraft");
            Rigidbody rigid_body       = emptyGameObject.AddComponent<Rigidbody>();
            rigid_body.isKinematic     = true;

            aircraftTransform          = emptyGameObject.transform;
            aircraftRigidBody          = rigid_body;

            flaps                      = new int[] { 1, 15, 30, 45 };
            aircraftType               = typeAircraft;

            TGAircraftDependency[] deps = FindObjectsOfType<TGAircraftDependency>();
            for (int i = 0; i < deps.Length; i++)
            {
                deps[i].aircraftOnScene();
                deps[i].confirmStarted();
            }
        }
    }

    public void initFacade()
    {
        simulateAircraft       = false;
        Rigidbody rigid_body   = TGAircraft.aircraft.myBody;
        aircraftTransform      = TGAircraft.aircraftTransform;
        aircraftRigidBody      = rigid_body;


        missionStartingAirport = "ASDFGH";
        missionEndingAirport   = "ASDFGH";

        throttle
                               = 0f;
        IAS
                               = 0f;
        altimeterAltitude
                               = 0f;
        distanceToAirport
                               = Single.MaxValue;
        missionCompleted
                               = false;
        isCockpitCamera        = false;
        aircraftType           = (AircraftPadrao) TGAircraft.aircraft.aircraftInfo.aircraftType;
 
        MAX_POWER_REVERSE
                               = (aircraftType == AircraftPadrao.Cessna || aircraftType == AircraftPadrao.WW2 || aircraftType == AircraftPadrao.Helicopter) ? 0f : (-0.2f);

        autoPilotMinMaxAltitude
                               = new int[2];
        autoPilotMinMaxSpeed   = new int[2];
        autoPilotMinMaxVerticalSpeed
                               = new int[2];

        autoPilotMinMaxAltitude[0]
                               = 0;
        autoPilotMinMaxAltitude[1]
                               = (aircraftType == AircraftPadrao.Cessna || aircraftType == AircraftPadrao.WW2 || aircraftType == AircraftPadrao.Helicopter) ? 1400 : 3000;

        autoPilotMinMaxSpeed[0]
                               = 0;
        autoPilotMinMaxSpeed[1]
                               = (aircraftType == AircraftPadrao.Cessna || aircraftType == AircraftPadrao.WW2 || aircraftType == AircraftPadrao.Helicopter) ? 350 : 800;

        autoPilotMinMaxVerticalSpeed[0]
                               = (aircraftType == AircraftPadrao.Cessna || aircraftType == AircraftPadrao.WW2 || aircraftType == AircraftPadrao.Helicopter) ? (-800) : (-2800);
        autoPilotMinMaxVerticalSpeed[1]
                               = (aircraftType == AircraftPadrao.Cessna || aircraftType == AircraftPadrao.WW2 || aircraftType == AircraftPadrao.Helicopter) ? 800 : 2800;

        flaps                  = new int[TGAircraft.aircraft.flapManager.flaps.Length];
        for (int i = 0; i < flaps.Length; i++)
        {
            flaps[i]           = (int) TGAircraft.aircraft.flapManager.flaps[i];
        }
        TGAircraftDependency[] deps = FindObjectsOfType<TGAircraftDependency>();
        for (int i = 0; i < deps.Length; i++)
        {
            deps[i].aircraftOnScene();
            deps[i].confirmStarted();
        }
        setSpoiler(false);
    }

    private void Update()
    {
        if (simulateAircraft)
        {
            altimeterAltitude       = aircraftTransform.position.y;
            IAS                     = aircraftRigidBody.velocity.magnitude;
        }

    }


    #region AIRCRAFT HANDLING METHODS
    /// <summary>
    /// Returns flaps available in the current aircraft type.
    /// </summary>
    public static int[] getFlaps()
    {
        return flaps;
    }

    /// <summary>
    /// Sets current flap in the value specified.
    /// </summary>
    public static void setFlap(int value)
    {
        TGAircraft.aircraft.flapManager.setFlap(value);
    }

    /// <summary>
    /// Sets the next flap value possible.
    /// </summary>
    public static void nextFlap()
    {
        TGAircraft.aircraft.flapManager.nextFlap();
    }

    /// <summary>
    /// Sets the previous flap value possible.
    /// </summary>
    public static void previousFlap()
    {
        TGAircraft.aircraft.flapManager.previousFlap();
    }

    /// <summary>
    /// Tell if gear is down.
    /// </summary>
    public static bool isGearBlocked()
    {
        return TGAircraft.aircraft.gearManager.isBlocked();
    }

    /// <summary>
    /// Tries to set gear down.
    /// </summary>
    public static void setGearDown()
    {
        TGAircraft.aircraft.gearManager.tryingToSetGear();
    }

    public static void changeSpoiler()
    {
        TGAircraft.aircraft.airplaneController.setSpoilerOn(!TGAircraft.aircraft.airplaneController.spoilersON);
    }

    public static void setSpoiler(bool state)
    {
        TGAircraft.aircraft.airplaneController.setSpoilerOn(state);
    }

    public static void changeCamera(Cameras cameraToChange, bool PlayerChoice = false)
    {
        cameraSelected = cameraToChange;
        TGAircraft.aircraft.cameraManager.setMainCameraToCameraIndex((int)cameraSelected, PlayerChoice);
    }

    public static void changeLight(Lights lightToChange, bool isOn)
    {
        for(int i = 0; i < TGAircraft.aircraft.aircraftCreator.lstLightsVetor.Length; i++)
        {
            TGLight currentLight = TGAircraft.aircraft.aircraftCreator.lstLightsVetor[i].GetComponent<TGLight>();
            if(currentLight.lightGroup == lightToChange)
            {
                currentLight.turnLightOnOff(isOn);
            }
        }
    }
            

    /// <summary>
    /// Change throttle value.
    /// </summary>
    public static void changeThrottle(float value)
    {
        throttle = value;

        if (throttle < 0f)
        {
            TGAircraft.aircraft.reverseManager.setReverseStatus(true);
        }
        else
        {
            TGAircraft.aircraft.reverseManager.setReverseStatus(false);
        }
    }
   
    /// <summary>
    /// Change elevator trim (in range of -1 and 1). Always > 0 pitch up; < 0 pitch down.
    /// </summary>
    public static void setTrim(float value)
    {
        TGAircraft.aircraft.airplaneController.hudElevatorTrim = value;
    }

    /// <summary>
    /// Set Rudder Input
    /// </summary>
    public static void setRudderInput(float value)
    {
        value = TGStaticsAndTools.clamp(value + TGAircraft.aircraft.airplaneController.hudRudderAxisTrim, -1, 1);
        TGAircraft.aircraft.airplaneController.inputRudder = value;
    }

    /// <summary>
    /// Set aileron velocity input
    /// </summary>
    public static void setAileronInput(float value)
    {
        TGAircraft.aircraft.airplaneController.inputAileron = value;
    }

    /// <summary>
    /// Set elevator velocity input.
    /// </summary>
    public static void setElevatorInput(float value)
    {
        value = TGStaticsAndTools.clamp(value + TGAircraft.aircraft.airplaneController.hudElevatorTrim, -1, 1);
        TGAircraft.aircraft.airplaneController.inputElevator = value;
    }

    /// <summary>
    /// Returns the aileron input.
    /// </summary>
    public static float getAileronInput()
    {
        if(TGAircraft.aircraft == null)
        {
            return 0f;
        }
        else
        {
            return TGAircraft.aircraft.airplaneController.inputAileron;
        }
    }

    /// <summary>
    /// Returns the elevator input.
    /// </summary>
    public static float getElevatorInput()
    {
        if(TGAircraft.aircraft == null)
        {
            return 0f;
        }
        else
        {
            if(TGAircraft.aircraft.airplaneController == null)
            {
                return 0f;
            }
            else
            {
                return TGAircraft.aircraft.airplaneController.inputElevator;
            }
        }
    }

    /// <summary>
    /// Returns the rudder input.
    /// </summary>
    public static float getRudderInput()
    {
        if(TGAircraft.aircraft == null)
        {
            return 0f;
        }
        else
        {
            return TGAircraft.aircraft.airplaneController.inputRudder;
        }
    }

    public static float clamp(float value, float min, float max)
    {
        value = (value <= min) ? (min) : ((value >= max) ? (max) : (value));
        return value;
    }
    #endregion
    #region SPECIAL VARIABLES HANDLING

    public static void turnAutoPilotOn(bool isOn)
    {
        TGAircraft.aircraft.autoPilot.autoPilotOn = isOn;
    }
/// <summary>
/// Update speed on auto pilot.
/// </summary>
public static void setAutoSpeed(float value)
    {
        TGAircraft.aircraft.autoPilot.updateAutoSpeed(value);
    }

    /// <summary>
    /// Update altitude on auto pilot.
    /// </summary>
    public static void setAutoAltitude(float value)
    {
        TGAircraft.aircraft.autoPilot.updateAutoAltitude(value);
    }

    /// <summary>
    /// Update Heading on heading controller.
    /// </summary>
    public static void setAutoHeading(float value)
    {
        TGAircraft.aircraft.autoPilot.updateAutoHeading(value);
    }

    /// <summary>
    /// Update vertical speed on auto pilot.
    /// </summary>
    public static void setAutoVerticalSpeed(float value)
    {
        TGAircraft.aircraft.autoPilot.updateAutoVerticalSpeed(value);
    }
    
    /// <summary>
    /// Use acelerometer movement to split player inputs on joystick?
    /// 
    /// Horizontal Tilt will control aileron's stick.
    /// Vertical Tilt will control elevator stick.
    /// 
    /// Player can change sensibility with slider.
    /// 
    /// Player can turn touch input to use touch sensation to control elevator
    /// </summary>
    public static void setUsingAcelerometer(bool acelerometer)
    {
        isUsingAcelerometer = acelerometer;
        if (TGAircraft.aircraft != null)
        {
            JoystickManche joystickController;
            joystickController = TGAircraft.aircraft.GetComponent<JoystickManche>();
            if (joystickController != null)
            {
                joystickController.setJoystickOnScreen(isUsingAcelerometer) ;
            }
        }
    }

    /// <summary>
    /// Sets horizontal sensor tilt.
    /// </summary>
    public static void setHorizontalTilt(float value)
    {
        if (TGAircraft.aircraft != null)
        {
            if(TGAircraft.aircraft.aircraftInfo.aircraftType == TGAircraftBuilder.AircraftPadrao.WW2)
            {
                value /= 1.7f;
            }
            else if(TGAircraft.aircraft.aircraftInfo.aircraftType == TGAircraftBuilder.AircraftPadrao.Fighter)
            {
                value /= 1.2f;
            }
        }
        TGInputsManager.horizontalTilt = value;
    }

    /// <summary>
    /// Sets vertical sensor tilt.
    /// </summary>
    public static void setVerticalTilt(float value)
    {
        if (TGAircraft.aircraft != null)
        {
            if (TGAircraft.aircraft.aircraftInfo.aircraftType == TGAircraftBuilder.AircraftPadrao.WW2)
            {
                value /= 2.5f;
            }
            else if (TGAircraft.aircraft.aircraftInfo.aircraftType == TGAircraftBuilder.AircraftPadrao.Fighter)
            {
                value /= 1.5f;
            }
        }
        TGInputsManager.verticalTilt = value;
    }

    /// <summary>
    /// Sets sensibility of joystick with sensor tilt.
    /// </summary>
    public static void setSensivityJoystick(float value)
    {
        TGInputsManager.sensivityJoystick = value;
    }

    /// <summary>
    /// Gets vertical sensor tilt of device.
    /// </summary>
    public static float getVerticalTilt()
    {
        return TGInputsManager.verticalTilt;
    }

    /// <summary>
    /// Gets the horizontal sensor tilt of device.
    /// </summary>
    public static float getHorizontalTilt()
    {
        return TGInputsManager.horizontalTilt;
    }

    /// <summary>
    /// Gets the sensibility of joystick with tilt.
    /// </summary>
    public static float getSensivityJoystick()
    {
        return TGInputsManager.sensivityJoystick;
    }

    /// <summary>
    /// Back to menu, destroy aircraft on scene
    /// </summary>
    public static void returnT0MainMenu()
    {
        Time.timeScale = 1f;
        TGAircraft.aircraft = null;
        BrilaNia.LoadScene("MenuScene");
    }

    #endregion

    /// <summary>
    /// Complete mission.
    /// </summary>
    public static void setMissionComplete()
    {
        missionCompleted = true;
        if (!TGGameManager.isFsMission && !TGGameManager.isTutorial)
        {
            String bundleName = PlayerPrefs.GetString("SELECTED_MISSION_BUNDLE");
            String flightNumber = PlayerPrefs.GetString("SELECTED_MISSION_FLIGHT_NUMBER");
            int nextMission = int.Parse(flightNumber) + 1;
            PlayerPrefs.SetInt("MISSION_UNLOCKED_" + bundleName + "_" + nextMission, 1);
        }

        hudControls.setMissionStatus(true, false);
    }

    public static void setMissionFailed()
    {
        if (!missionCompleted)
        {
            hudControls.setMissionStatus(false, false);
        }
    }

    /// <summary>
    /// Set distance to mission airport.
    /// </summary>
    public static void setDistanceToAirport(float distance)
    {
        distanceToAirport = distance;
    }

    /// <summary>
    /// Get amout of kilometers to mission airport.
    /// </summary>
    public static int getDistanceToAirport()
    {
        int value;
        if (!TGGameManager.isFsMission)
        {
            if(TGGameManager.Instance.waypointsToPass.Count > 0)
            {
                value = ((int)Vector3.Distance(TGGameManager.Instance.waypointsToPass[0].transform.position, TGAircraft.aircraftTransform.position));
            }
            else
            {
                value = (int)distanceToAirport;
            }
            value = (int)TGStaticsAndTools.clamp(value / 1000, 0f, 99999f);
            return value;
        }
        else
        {
            if (fsM == null)
            {
                return 0;
            }

            if (fsM.Targets.Count > 0 && fsM.CountOfObjectives < fsM.Targets.Count)
            {
                value = (int)Vector3.Distance(TGAircraft.aircraftTransform.position, fsM.Targets[fsM.CountOfObjectives].position);
                value = (int)TGStaticsAndTools.clamp(value / 1000, 0f, 99999f);
                return value;
            }
            else if (fsM.TotalObjectives > 0 && fsM.CountOfObjectives < fsM.WayPoint.Count)
            {
                value = (int)Vector3.Distance(TGAircraft.aircraftTransform.position, fsM.WayPoint[fsM.CountOfObjectives].position);
                value = (int)TGStaticsAndTools.clamp(value / 1000, 0f, 99999f);
                return value;
            }
            return 0;
        }

    }

    /// <summary>
    /// Get estimated time arrival, to mission airport (if some airport is set in scene), string for hh:mm" (eg 08:41)
    /// </summary>
    public static string getETA()
    {
        if (TGAircraft.aircraft == null)
            return String.Empty;

        float speed             = TGAircraft.aircraft.IAS;
        float speedKm           = TGStaticsAndTools.clamp(speed, 0.1f, 9999);
        float distance          = getDistanceToAirport(); //kilometers
        float time              = distance / speedKm;            // hours
        time = TGStaticsAndTools.clamp(time, 0, 999);

        int hour                = (int) time;                     // discard decimals
        int minutes             = (int) (((time - (int) time) * 60));        // discard hours, and find possible minutes if hours has decimals
        String timeEta          = (hour>23) ? ("---") : (
                                hour + ":" + (minutes < 10 ? "0" + minutes : minutes + ""));
        return timeEta;
    }
}
