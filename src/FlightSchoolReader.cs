/*
 * Builds and keeps the flight school mission tree. It parses a Resources text file of key:value
 * lines into FlightSchoolMissionData records, makes one button per record, and restores each
 * button's state from the FSMISSION_STATE keys in PlayerPrefs. On enable it loads the last
 * selected mission's airplane, destroys any TGAircraft already in the scene, and runs
 * CheckMissionState, which opens the missions that follow a completed one. The unlockfsmissions
 * purchase opens every mission, whether it is already owned or arrives through the billing event
 * that OnEnable subscribes and OnDisable removes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using UnityEngine.UI;
using static BrilaNia;
using TMPro;

public class FlightSchoolReader : MonoBehaviour {
    private const float OffsetX = 600.0f;
    private const float OffsetY = 500.0f;

    public GameObject MissionPrefab;
    public List<FlightSchoolMissionData> AllMissions;
    public FSButtonSelect PreviousMissionsSelected;
    public Sprite[] LockedSprite;
    public bool Execute;
    public bool Clear;
    public List<FSButtonSelect> fsBtnSelect;
    public bool created = false;

    Light DomeLight;
        public Image Background;
    float lightCount;
    public GameObject FlyBtn, UnlockMissionsBtn;
    public FSZoomTree fsZoom;
    public FSCertificate fsCertificate;
    int LASTFSM;
    public GameObject instantiatedAirplane;

    void Start() {
        // Start runs before this component's first Update, so DomeLight is set by the time
        // ChangeBGColorWithLight reads it.
        DomeLight = TOD_Sky.Instance.Components.Light.GetComponent<Light>();
    }

    void ChangeBGColorWithLight() {
        lightCount = DomeLight.intensity;
        
        // Alpha follows the light intensity but is capped at 0.5: intensity 1.2 gives alpha 0.5,
        // while 0.3 gives 0.3.
        if (lightCount > 0.5f) {
            lightCount = 0.5f;
        }
        
        Background.color = new Color(0, 0, 0, lightCount);
    }

    void UnlockAllMissions() {
        // fsBtnSelect and LockedSprite are indexed alongside AllMissions, so fsBtnSelect needs at
        // least as many entries as AllMissions and LockedSprite needs at least two.
        for (int i = 0; i < AllMissions.Count; i++) {
            PlayerPrefs.SetInt("FSMISSION_STATE" + i, 1);
            fsBtnSelect[i].IsLocked = 1;
            fsBtnSelect[i].MissionState.sprite = LockedSprite[1];
            PlayerPrefs.Save();
        }

        FlyBtn.SetActive(true);
        UnlockMissionsBtn.SetActive(false);
        // The school is marked finished before fsCertificate.Check runs; OpenCertificate runs only
        // the first time, guarded by FsCertificatedOpened.
        PlayerPrefs.SetInt("FSMissionsDone", 1);
        fsCertificate.Check();
        if (PlayerPrefs.GetInt("FsCertificatedOpened") == 0) {
            fsCertificate.OpenCertificate();
            PlayerPrefs.SetInt("FsCertificatedOpened", 1);
        }
    }
    void CheckMissionState() {
        // The stored index defaults to 0 and indexes fsBtnSelect directly, so it must be below the
        // button count.
        LASTFSM = PlayerPrefs.GetInt("LAST_FSMISSION_SELECTED", 0);
        // Mission 0 is opened every time this runs, even when nothing has been stored yet.
        PlayerPrefs.SetInt("FSMISSION_STATE0", 1);
        // A value of 1 asks for the missions after LASTFSM to be opened; it is reset to 0 further
        // down, so each request is handled once.
        int ToNextMission = PlayerPrefs.GetInt("FSMISSION_DONE_UNLOCK_NEXT_MISSION");

        // Completing the final mission in list order also counts as finishing the school.
        if (LASTFSM >= AllMissions.Count - 1 && ToNextMission == 1) {
            PlayerPrefs.SetInt("FSMissionsDone", 1);
            fsCertificate.Check();
        }
        if (ToNextMission == 1) {
            //NEXT STATE
            if (fsBtnSelect[LASTFSM].Children.Count > 0) {
                // A mission with children opens every child and selects the first one; for
                // example, children with Index 3 and 4 are both opened and 3 is selected.
                for (int i = 0; i < fsBtnSelect[LASTFSM].Children.Count; i++) {
                    if (i == 0) {
                        fsBtnSelect[LASTFSM].Children[0].SelectBtn();
                    }
                    fsBtnSelect[LASTFSM].Children[i].IsLocked = 1;
                    PlayerPrefs.SetInt("FSMISSION_STATE" + fsBtnSelect[LASTFSM].Children[i].Index, 1);
                }
            } else if (LASTFSM < AllMissions.Count - 1) {
                // A mission with no children opens the next entry in list order, unless LASTFSM is
                // already the final entry.
                fsBtnSelect[LASTFSM + 1].IsLocked = 1;
                
                PlayerPrefs.SetInt("FSMISSION_STATE" + (LASTFSM + 1), 1);
                
                fsBtnSelect[LASTFSM + 1].SelectBtn();
            }
            PlayerPrefs.SetInt("FSMISSION_DONE_UNLOCK_NEXT_MISSION", 0);
        }
        // The loop below rebuilds every button's state only from the stored FSMISSION_STATE keys,
        // so the keys written above must be in place before it runs.
        PlayerPrefs.Save();
        for (int i = 0; i < fsBtnSelect.Count; i++) {
            if (PlayerPrefs.GetInt("FSMISSION_STATE" + i) == 1) {
                fsBtnSelect[i].IsLocked = 1;
                fsBtnSelect[i].MissionState.sprite = LockedSprite[1];
            } else {
                fsBtnSelect[i].IsLocked = 0;
                fsBtnSelect[i].MissionState.sprite = LockedSprite[0];
            } 
        }

        // An already owned purchase reapplies the full unlock each time this screen is enabled.
        if (BrilaNia.Billing.IsPurchased("unlockfsmissions")) {
            UnlockAllMissions();
        }

        // Selection and zoom wait until the end of the frame, after all buttons have been
        // refreshed above.
        StartCoroutine(DelayShowPlane(LASTFSM, ToNextMission));
    }

    /// <summary>
    /// When nothing was unlocked (NextM 0), the last mission's button is selected at once. After an
    /// unlock, the zoom starts first and PreviousMissionsSelected is selected again 0.15 s later.
    /// </summary>
    IEnumerator DelayShowPlane(int number, int NextM) {
        yield return new WaitForEndOfFrame();
        if (NextM == 0) {
            fsBtnSelect[number].SelectBtn();
        }
        fsZoom.SelectedObj = PreviousMissionsSelected.transform;
        fsZoom.FadeInZoom = true;
        yield return new WaitForSeconds(0.15f);
        if (PreviousMissionsSelected != null && NextM != 0) {
            PreviousMissionsSelected.SelectBtn();
        }

    }

    void OnEnable() {
        BrilaNia.Billing.onPurchasedInApp += InAppPurchased;
        // Without a remembered selection, the stored index picks the button whose airplane is
        // loaded, and that button becomes the remembered selection.
        if (PreviousMissionsSelected != null) {
            PreviousMissionsSelected.LoadMissionAirplane();
        } else {
            int Mission = PlayerPrefs.GetInt("LAST_FSMISSION_SELECTED", 0);
            fsBtnSelect[Mission].LoadMissionAirplane();
            PreviousMissionsSelected = fsBtnSelect[Mission];
        }

        TGAircraft aircraftLoaded = FindObjectOfType<TGAircraft>();
        if (aircraftLoaded != null) {
            Destroy(aircraftLoaded.gameObject);
        }        
        
        CheckMissionState();

    }
    void OnDisable() {
        Destroy(instantiatedAirplane);
        FSGoToFlightSchool.backFromFS = true;
        // Unsubscribes only while BrilaNia.Billing still exists.
        if(BrilaNia.Billing != null)
        BrilaNia.Billing.onPurchasedInApp -= InAppPurchased;
    }

    public void InAppPurchased(string bundle) {
        if (bundle == "unlockfsmissions") {
            UnlockAllMissions();
        }
    }

    void Update() {
        if (Application.isPlaying) {
            ChangeBGColorWithLight(); 
        }
    }
        
    /// <summary>
    /// Re-reads the mission file into the existing AllMissions records and relabels the buttons
    /// without creating new ones. Records are filled in order, and an opacity line closes a record
    /// and moves to the next one, so every block must end with opacity. The file must not hold more
    /// blocks than AllMissions has entries.
    /// </summary>
    void ReasignVariables() {
        TextAsset mydata = Resources.Load<TextAsset>("FlightSchoolMissions");
        // Lines are split on '\n' alone, so with CRLF line endings each value keeps its trailing
        // '\r'.
        string[] lines = mydata.text.Split("\n"[0]);
        int i = 0;
        
        for (int ml = 0; ml < AllMissions.Count; ml++) {
            // Both description fields are cleared first because their keys append rather than
            // overwrite.
            AllMissions[ml].Description = string.Empty;
            AllMissions[ml].longDescription = string.Empty;
        }

        for (int l = 0; l < lines.Length; l++) {
            // Splitting only at the first colon keeps later colons in the value: 'title:A: B'
            // gives key 'title' and value 'A: B'. Lines with no colon are skipped.
            string[] keyValue = lines[l].Split(new char[] { ':' }, 2);
            if (keyValue.Length != 2) {
                continue;
            }

            switch (keyValue[0]) {
                case "id": AllMissions[i].id = int.Parse(keyValue[1]);
                break;
                case "parentid": AllMissions[i].parentID = int.Parse(keyValue[1]);
                break;
                case "title": AllMissions[i].Title = keyValue[1];
                break;
                case "airplane": AllMissions[i].Airplane = keyValue[1];
                break;
                case "airplaneName": AllMissions[i].AirplaneName = keyValue[1];
                break;
                case "description":
                // Repeated description lines are joined with newlines: lines 'a' and 'b' give
                // 'a\nb'.
                if (AllMissions[i].Description != string.Empty) {
                    AllMissions[i].Description += "\n";
                }
                AllMissions[i].Description += keyValue[1];
                break;
                case "city": AllMissions[i].city = keyValue[1];
                break;
                case "from": AllMissions[i].from = keyValue[1];
                break;
                case "to": AllMissions[i].to = keyValue[1];
                break;
                case "fromRunway": AllMissions[i].fromRunway = keyValue[1];
                break;
                case "toRunway": AllMissions[i].toRunway = keyValue[1];
                break;
                case "timereward": AllMissions[i].timeReward = keyValue[1];
                break;
                case "moneyreward": AllMissions[i].moneyReward = keyValue[1];
                break;
                case "longdescription":
                if (AllMissions[i].longDescription != string.Empty) {
                    AllMissions[i].longDescription += "\n";
                }
                AllMissions[i].longDescription += keyValue[1];
                break;
                case "prefabname": AllMissions[i].Path = keyValue[1];
                break;
                case "livery": AllMissions[i].livery = keyValue[1];
                break;
                case "opacity": AllMissions[i].opacity = keyValue[1];
                    // Moving i here makes every line after opacity belong to the next mission.
                    i++;
                    break;
            }
        }

        // Button i is labelled from mission i.
        for (int i2 = 0; i2 < fsBtnSelect.Count; i2++) {
            fsBtnSelect[i2].Index = i2;
            fsBtnSelect[i2].Title.text = AllMissions[i2].Title.ToUpper();
            fsBtnSelect[i2].FromAirport.text = AllMissions[i2].from.ToUpper() + " " + AllMissions[i2].fromRunway;
            fsBtnSelect[i2].ToAirport.text = AllMissions[i2].to.ToUpper() + " " + AllMissions[i2].toRunway;
            fsBtnSelect[i2].AirplaneName.text = AllMissions[i2].AirplaneName.ToUpper();
            fsBtnSelect[i2].MoneyReward.text = "$ " + AllMissions[i2].moneyReward;
            fsBtnSelect[i2].HourReward.text = AllMissions[i2].timeReward + "H";
            fsBtnSelect[i2].LongDescriptionBitmap.text = AllMissions[i2].longDescription;
        }

    }

    /// <summary>
    /// Builds AllMissions from scratch and makes one button per mission under this transform. A
    /// record is closed by any line without a colon, such as a blank line, which adds the record
    /// collected so far and starts a new one. The last block is kept only if such a line follows
    /// it, and two of these lines in a row add an empty record.
    /// </summary>
    void CreateFS() {
        AllMissions = new List<FlightSchoolMissionData>();
        TextAsset mydata = Resources.Load<TextAsset>("FlightSchoolMissions");
        string[] lines = mydata.text.Split("\n"[0]);
        
        FlightSchoolMissionData MyData = new FlightSchoolMissionData();
        
        for (int l = 0; l < lines.Length; l++) {
        
            string[] keyValue = lines[l].Split(new char[] { ':' }, 2);
        
            if (keyValue.Length != 2) {
        
                AllMissions.Add(MyData);
                
                // Depth is the parent's Depth plus one, found by id among the records already
                // added, so a parent must appear earlier in the file; parentid -1 marks a root.
                // For example, a root with id 1 gets Depth 0, and a record with parentid 1 gets
                // Depth 1.
                if (MyData.parentID == -1) {
                    MyData.Depth = 0;
                } else {
                    for (int i = 0; i < AllMissions.Count; i++) {
                        if (AllMissions[i].id == MyData.parentID) {
                            MyData.Depth = AllMissions[i].Depth + 1;
                            break;
                        }
                    }
                }
        
                MyData = new FlightSchoolMissionData();
                continue;
            }
        
            switch (keyValue[0]) {
                case "id": MyData.id = int.Parse(keyValue[1]);
                break;
                case "parentid": MyData.parentID = int.Parse(keyValue[1]);
                break;
                case "title": MyData.Title = keyValue[1];
                break;
                case "airplane": MyData.Airplane = keyValue[1];
                break;
                case "airplaneName": MyData.AirplaneName = keyValue[1];
                break;
                case "description":
                if (MyData.Description != string.Empty) {
                    MyData.Description += "\n";
                }
                MyData.Description += keyValue[1];
                break;
                case "city": MyData.city = keyValue[1];
                break;
                case "from": MyData.from = keyValue[1];
                break;
                case "to": MyData.to = keyValue[1];
                break;
                case "fromRunway": MyData.fromRunway = keyValue[1];
                break;
                case "toRunway": MyData.toRunway = keyValue[1];
                break;
                case "timereward": MyData.timeReward = keyValue[1];
                break;
                case "moneyreward": MyData.moneyReward = keyValue[1];
                break;
                case "longdescription":
                if (MyData.longDescription != string.Empty) {
                    MyData.longDescription += "\n";
                }
                MyData.longDescription += keyValue[1];
                break;
                case "prefabname": MyData.Path = keyValue[1];
                break;
                case "livery": MyData.livery = keyValue[1];
                break;
                // Unlike in ReasignVariables, opacity does not close the record here; only a line
                // without a colon does.
                case "opacity": MyData.opacity = keyValue[1];
                break;
            }
        }
        //CREATE THE MISSIONS NODES!
        fsBtnSelect = new List<FSButtonSelect>();

        for (int i = 0; i < AllMissions.Count; i++) {
            GameObject NewMission = Instantiate(MissionPrefab, new Vector2(0, 200f), Quaternion.identity, transform);

            // Button names count from 1, so mission index 0 becomes FlightSchoolMission_1.
            NewMission.name = "FlightSchoolMission_"+(i+1);
            FSButtonSelect NewMissionSelect = NewMission.GetComponent<FSButtonSelect>();
            fsBtnSelect.Add(NewMissionSelect);

            NewMissionSelect.Index = i;
            NewMissionSelect.Title.text = AllMissions[i].Title.ToUpper();
            NewMissionSelect.FromAirport.text = AllMissions[i].from.ToUpper() + " " + AllMissions[i].fromRunway;
            NewMissionSelect.ToAirport.text = AllMissions[i].to.ToUpper() + " " + AllMissions[i].toRunway;
            NewMissionSelect.AirplaneName.text = AllMissions[i].AirplaneName.ToUpper();
            NewMissionSelect.MoneyReward.text = "$ " + AllMissions[i].moneyReward;
            NewMissionSelect.HourReward.text = AllMissions[i].timeReward + "H";
            NewMissionSelect.LongDescriptionBitmap.text = AllMissions[i].longDescription;
            NewMissionSelect.IsLocked = 0;
            NewMissionSelect.MissionState.sprite = LockedSprite[0];
            NewMissionSelect.fsReader = this;
            // Every new button starts in state 0 except the first, which is selected, opened and
            // stored as FSMISSION_STATE0 = 1.
            if (i == 0) {
                PreviousMissionsSelected = NewMissionSelect;
                NewMissionSelect.SelectBtn();
                NewMissionSelect.IsLocked = 1;
                NewMissionSelect.MissionState.sprite = LockedSprite[1];
                PlayerPrefs.SetInt("FSMISSION_STATE" + 0, 1);
            }

        }


        // After the children are added, this RectTransform's anchored position and size delta are
        // set to zero.
        GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
        created = true;
    }
}
