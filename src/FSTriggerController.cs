/*
 * Handles a mission waypoint's trigger volume and reports progress to an FSMissionController,
 * taken from the parent or else the first one found in the scene. When an object named
 * MissionCheck enters the trigger, an objective is counted and this waypoint is hidden; a
 * WayPointFade waypoint also teleports to the next one. The WayPointLast waypoint completes the
 * mission while MissionCheck stays inside after every objective is counted. A box-collider
 * waypoint needs the aircraft grounded on two or more wheels for a total of five seconds, while a
 * sphere-collider waypoint completes at once. Completion saves the unlock flag, detaches the main
 * camera to watch the scene and reports the mission complete.
 */
using UnityEngine;
using System;


public class FSTriggerController : MonoBehaviour
{
    FSMissionController fsMission;
    SphereCollider Sphere;
    BoxCollider Box;

    /// <summary>
    /// Seconds of stay spent grounded. The value only adds up and is never reset, so separate
    /// grounded spells count together.
    /// </summary>
    float timer;
    const float timeMax = 5;

	void Start ()
	{
        if (transform.parent.GetComponent<FSMissionController>() != null)
            fsMission = transform.parent.GetComponent<FSMissionController>();

        if (fsMission == null)
            fsMission = FindObjectOfType<FSMissionController>();

        if (GetComponent<SphereCollider>() != null)     
            Sphere = GetComponent<SphereCollider>();

        if (GetComponent<BoxCollider>() != null)
        {
            Box = GetComponent<BoxCollider>(); 

            // Any waypoint with a box collider turns on the help message shown in OnTriggerEnter.
            fsMission.AllowHelpMessage = true;
        }
	}

    void CheckHidePanels()
    {
        HUDHidePanels hudTouches = FindObjectOfType<HUDHidePanels>();
        if(hudTouches.isToHide == false)
            hudTouches.onClick();
    }

    void OnTriggerEnter(Collider other)
    {
        // WayPointFade is tested first, so such a waypoint teleports even though it would also
        // match the general branch below.
        if (gameObject.name.IndexOf("WayPointFade") >= 0 && other.name.IndexOf("MissionCheck") >= 0)
        {
            fsMission.OnCompleteTrigger(false);
            fsMission.TeleportToNextWayPoint();
            gameObject.SetActive(false);
        }
        else if (other.name.IndexOf("MissionCheck") >= 0 && gameObject.name != "WayPointLast")
        {
            fsMission.OnCompleteTrigger(false);
            // CountOfObjectives is read after OnCompleteTrigger(false), so with TotalObjectives 5
            // the tip shows when the count read here is 4.
            if (fsMission.AllowHelpMessage && fsMission.CountOfObjectives == fsMission.TotalObjectives - 1)
                FSHudTip.FSsetText("Slow down, increase flaps and prepare for landing!");
            gameObject.SetActive(false);
        }
    }

    void OnTriggerStay(Collider other)
    { 
        if (gameObject.name.IndexOf("WayPointLast") >= 0 && other.name.IndexOf("MissionCheck") >= 0 && fsMission.CountOfObjectives >= fsMission.TotalObjectives)
        {
            if (Box != null && TGAircraft.aircraft.wheelsManager.isGroundedTwoWheelsOrMore())
            {
                timer += Time.deltaTime;
                if (timer >= timeMax)
                {
                    // If the aircraft is already destroyed, the waypoint still deactivates after
                    // five seconds, but the mission is not completed.
                    if (!TGAircraft.aircraft.destroyAircraft.isAirplaneDead)
                    {
                        PlayerPrefs.SetInt("FSMISSION_DONE_UNLOCK_NEXT_MISSION", 1);
                        PlayerPrefs.Save();
                        Transform Cam = TGAircraft.aircraft.cameraManager.mainCamera.transform;
                        TGAircraft.aircraft.cameraManager.setMainCameraToCameraIndex((int)CameraManager.CameraType.GROUND, false);
                        Cam.SetParent(null, true);
                        TGAircraft.aircraft.cameraManager.gameObject.SetActive(false);

                        // The camera copies the aircraft's pose, then moves 20 units left, 20 up
                        // and 50 forward along the aircraft's own axes before turning to look at
                        // it.
                        Cam.position = TGAircraft.aircraftTransform.position;
                        Cam.rotation = TGAircraft.aircraftTransform.rotation;
                        Cam.Translate(-20, 20, 50, Space.Self);
                        Cam.LookAt(TGAircraft.aircraftTransform);
                        Cam.gameObject.AddComponent<FSCameraLookAt>();

                        CheckHidePanels();
                        fsMission.OnCompleteTrigger(true);
						TGAircraftFacade.setMissionComplete();
                    }
                    gameObject.SetActive(false);
                }
            }
            else if (Sphere != null)
            {
                PlayerPrefs.SetInt("FSMISSION_DONE_UNLOCK_NEXT_MISSION", 1);
                PlayerPrefs.Save();
                Transform Cam = TGAircraft.aircraft.cameraManager.mainCamera.transform;
                TGAircraft.aircraft.cameraManager.setMainCameraToCameraIndex((int)CameraManager.CameraType.GROUND, false);

                // Sets the elevator trim to 0.3 as the mission ends. The camera is then parked 30
                // units above this trigger instead of near the aircraft.
                TGAircraft.aircraft.airplaneController.hudElevatorTrim = 0.3f;

                Cam.SetParent(null, true);

                TGAircraft.aircraft.cameraManager.gameObject.SetActive(false);

                Cam.position = new Vector3(transform.position.x, transform.position.y + 30, transform.position.z);
                Cam.rotation = transform.rotation;
                Cam.gameObject.AddComponent<FSCameraLookAt>();

                CheckHidePanels();

                fsMission.OnCompleteTrigger(true);
				TGAircraftFacade.setMissionComplete();

                gameObject.SetActive(false);
            }
        }
    }
}
