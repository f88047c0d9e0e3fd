/*
 * Runs the in-flight tutorial. Initialize writes the tutorial aircraft, city, airports, runways
 * and livery into the SELECTED_MISSION keys and resets flight school progress. After one second,
 * Start's coroutine records the aircraft position and enables the checks; twelve seconds later it
 * finds the HUD buttons and pause menu and moves the tutorial canvas into the HUD. Update checks
 * the current step about every five seconds and moves through steps 0 to 5 by showing the next
 * TutorialObjs entry, then reports the mission complete. The mission keys are deleted both on
 * completion and on destroy.
 */
using UnityEngine;
using System.Collections;
using static BrilaNia;

public class TutorialConfigSet : MonoBehaviour {
    public string Aircraft = "airbus_380_800";
    public string City = "SaintMartin";

    public string From = "TNCM";
    public string To = "TFFG";

    public string FromRunaway = "10";
    public string ToRunaway = "30";

    public string Livery = "Aircraft/Materials/DIF_BIG_EMIRATES_airplane";
    public string Opacity = "Aircraft/Materials/DIF_BIG_EMIRATES_opacity";

    public Transform FirstPosObj;

    float timeInterval = 0;
    const float MaxTimeInterval = 5.0f;

    float timePlayed = 0;
    const float MaxTimePlayed = 240.0f;

    public GameObject TutorialCanvas;

    bool Started = false;
    void Awake() {
        TGGameManager.isTutorial = true;
    }
    public void Initialize() {
        PlayerPrefs.SetString("SELECTED_MISSION_AIRCRAFT_PREFAB", "Aircraft/" + Aircraft);
        PlayerPrefs.SetString("SELECTED_MISSION_CITY", City);
        PlayerPrefs.SetString("SELECTED_MISSION_FROM_ICAO", From);
        PlayerPrefs.SetString("SELECTED_MISSION_TO_ICAO", To);

        PlayerPrefs.SetString("SELECTED_MISSION_FROM_RUNWAY_NUMBER", FromRunaway);
        PlayerPrefs.SetString("SELECTED_MISSION_TO_RUNWAY_NUMBER", ToRunaway);

        PlayerPrefs.SetString("SELECTED_MISSION_AIRCRAFT_LIVERY_AIRPLANE", Livery);
        PlayerPrefs.SetString("SELECTED_MISSION_AIRCRAFT_LIVERY_OPACITY", Opacity);

        // Resets the flight school selection to mission 0 and clears the unlock and completion
        // flags that FlightSchoolReader reads.
        PlayerPrefs.SetInt("LAST_FSMISSION_SELECTED", 0);

        PlayerPrefs.SetInt("FSMISSION_DONE_UNLOCK_NEXT_MISSION", 0);

        PlayerPrefs.SetInt("FSMissionsDone", 0);

        PlayerPrefs.Save();

    }
    public GameObject[] TutorialObjs;
    int TutorialSequence;

    void UpdateTutorial() {
        // On non-mobile platforms step 3 shows TutorialObjs[6] instead of TutorialObjs[3], so
        // leaving step 3 hides entry 6 while it is active; TutorialObjs needs at least seven
        // entries.
        if (BrilaNia.isMobilePlatform() == false && TutorialObjs[6].activeInHierarchy == true) {
            TutorialObjs[6].SetActive(false);
        } else {
            TutorialObjs[TutorialSequence].SetActive(false);
        }

        TutorialSequence++;

        if (TutorialSequence == 3 && BrilaNia.isMobilePlatform() == false) {

            TutorialObjs[6].SetActive(true);
        } else {
            TutorialObjs[TutorialSequence].SetActive(true);
        }


    }

    HUDButtonAba[] hudbtns;

    bool ValidateAileron = false;
    bool ValidateElevator = false;

    HUDPause PauseMenu;

    bool TutorialDone = false;

    bool MissionCompleted = false;

    const float MaxTimePause = 10;
    float TimePause;

    void CheckTutorial() {
        // Steps advance one at a time: 0 waits for EnginePower above 1000, 1 for any HUD tab
        // button press, 2 for speed above 80, 3 for aileron and elevator input beyond ±0.2, 4 for
        // the pause menu or the pause timeout, and 5 ends the tutorial.
        switch (TutorialSequence) {
            case 0:
            if (TGAircraft.aircraft.EnginePower > 1000) {
                    UpdateTutorial();
                }
                break;
            case 1:
                // hudbtns stays null until Delay finishes its twelve-second wait, so step 1 cannot
                // pass before then.
                if (hudbtns != null) {
                    for (int i = 0; i < hudbtns.Length; i++) {

                        if (hudbtns[i].isButtonPressed) {
                            UpdateTutorial();
                            break;
                        }
                    }
                }
                break;
            case 2:
                if (TGAircraft.aircraft.speed > 80) {
                    UpdateTutorial();
                }
                break;
            case 3:
                if (TGAircraftFacade.getAileronInput() > 0.2f || TGAircraftFacade.getAileronInput() < -0.2f) {
                    // Both flags stay set once reached, so the two inputs need not happen
                    // together: aileron at one check and elevator at a later one is enough.
                    ValidateAileron = true;
                }
                if (TGAircraftFacade.getElevatorInput() > 0.2f || TGAircraftFacade.getElevatorInput() < -0.2f) {
                    ValidateElevator = true;
                }

                if (ValidateAileron && ValidateElevator) {
                    UpdateTutorial();
                }
            
                break;
            case 4:
                // TimePause grows by the elapsed interval, just over 5 s per check, so with an
                // interval of 5.01 it reaches 10.02 and advances at the second check of step 4.
                TimePause += timeInterval;
                if (TimePause > MaxTimePause) {
                    UpdateTutorial();
                } else if (PauseMenu.Firstpaused) {
                    UpdateTutorial();
                }

                break;
            case 5:
                // EndTutorial waits 3 s, which is less than the check interval, so TutorialDone is
                // set before the next check and only one copy starts.
                StartCoroutine(EndTutorial());
                break;
        }
    }
    IEnumerator EndTutorial() {
        yield return new WaitForSeconds(3); 
                    // Hides the last TutorialObjs entry, then marks the tutorial done so Update
                    // completes the mission at its next check.
                    TutorialObjs[TutorialObjs.Length - 1].SetActive(false);
       
            TutorialDone = true;
    }



        void Start() {
        StartCoroutine(Delay());
    }

    IEnumerator Delay() {
    
        yield return new WaitForSeconds(1.0f);
        FirstPosObj.position = TGAircraft.aircraftTransform.position;
        Started = true;

        yield return new WaitForSeconds(12);

        HUDAbasController hudAbas = FindObjectOfType<HUDAbasController>();

        hudbtns = hudAbas.GetComponentsInChildren<HUDButtonAba>();

        HUDMenu hudMenu = FindObjectOfType<HUDMenu>();

        PauseMenu = hudMenu.pauseMenu;

        TutorialCanvas.transform.SetParent(TGAircraftFacade.hudControls.transform.GetChild(0), true);
        TutorialCanvas.transform.localScale = Vector3.one;
        TutorialCanvas.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
        TutorialCanvas.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

        // UI siblings later in the list draw on top, so moving the canvas three slots earlier puts
        // it beneath the next three siblings.
        TutorialCanvas.transform.SetSiblingIndex(TutorialCanvas.transform.GetSiblingIndex() - 3);

        TutorialCanvas.SetActive(true);
    }

    void Update() {
        // Nothing runs until Delay sets Started, and nothing runs after the mission is completed.
        if (!Started || MissionCompleted) {
            return;
        }
        
        timeInterval += Time.deltaTime;

        timePlayed += Time.deltaTime;

        // Checks run only when the accumulated interval passes 5 s, and the interval then resets
        // to 0.
        if (timeInterval > MaxTimeInterval) {
            // Completion happens at the first check after EndTutorial sets TutorialDone, and
            // MissionCompleted stops every later update.
            if (TutorialDone) {
                PlayerPrefs.DeleteKey("SELECTED_MISSION_AIRCRAFT_PREFAB");
                PlayerPrefs.DeleteKey("SELECTED_MISSION_CITY");
                PlayerPrefs.DeleteKey("SELECTED_MISSION_FROM_ICAO");
                PlayerPrefs.DeleteKey("SELECTED_MISSION_TO_ICAO");

                PlayerPrefs.DeleteKey("SELECTED_MISSION_FROM_RUNWAY_NUMBER");
                PlayerPrefs.DeleteKey("SELECTED_MISSION_TO_RUNWAY_NUMBER");

                PlayerPrefs.DeleteKey("SELECTED_MISSION_AIRCRAFT_LIVERY_AIRPLANE");
                PlayerPrefs.DeleteKey("SELECTED_MISSION_AIRCRAFT_LIVERY_OPACITY");

                TGAircraftFacade.hudControls.setMissionStatus(true);
                MissionCompleted = true;
            }

            if (!TutorialDone)
                CheckTutorial();

                       

            timeInterval = 0;
        }

    }

    private void OnDestroy() {
        // Deleting the keys here as well means that leaving the scene early does not leave the
        // tutorial mission selected.
        PlayerPrefs.DeleteKey("SELECTED_MISSION_AIRCRAFT_PREFAB");
        PlayerPrefs.DeleteKey("SELECTED_MISSION_CITY");
        PlayerPrefs.DeleteKey("SELECTED_MISSION_FROM_ICAO");
        PlayerPrefs.DeleteKey("SELECTED_MISSION_TO_ICAO");

        PlayerPrefs.DeleteKey("SELECTED_MISSION_FROM_RUNWAY_NUMBER");
        PlayerPrefs.DeleteKey("SELECTED_MISSION_TO_RUNWAY_NUMBER");

        PlayerPrefs.DeleteKey("SELECTED_MISSION_AIRCRAFT_LIVERY_AIRPLANE");
        PlayerPrefs.DeleteKey("SELECTED_MISSION_AIRCRAFT_LIVERY_OPACITY");
    }
}
