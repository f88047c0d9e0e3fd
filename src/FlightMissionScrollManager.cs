/*
 * Builds the mission list for the selected airplane family. A menu-item event supplies the family
 * bundle, and the list is then destroyed and rebuilt. Each rebuild creates one FlightMissionButton
 * per mission of that bundle plus one per custom player mission, fills it from the FlightMission
 * and links it to the shared unlock/buy/hours objects. Unlock state comes from
 * MISSION_UNLOCKED_<bundle>_<flight> PlayerPrefs keys, and at the end one button is chosen and
 * switched on. The list also moves its bottom edge when the airplane type strip is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlightMissionScrollManager : MonoBehaviour
{
    public Transform content;
    public FlightMissionManager missionManager;
    public GameObject missionButtonPrefab;

    public Sprite[] missionCities;

    public ToggleGroup tgroup;

    public RectTransform myRectTransform;

    [HideInInspector] public string lastFamilySelected;

    public GameObject unlockMisionsButton;
    public TGMenuBuyButton buyButton;
    public GameObject imageHoursToUnlock;

    public PromoItemsBehaviour[] promoItems;

    public Sprite customRouteSprite;

    /// <summary>
    /// When true, the next rebuild selects the mission saved in SELECTED_MISSION_FLIGHT_NUMBER
    /// instead of the default choice; it is reset after each rebuild.
    /// </summary>
    [HideInInspector] public bool useLastSelectedMissionToggle;

    public FlyNowPressed flyNowButton;

    private void Start()
    {
        useLastSelectedMissionToggle = false;

        // Runs only while the MISSIONS_SAVE_GAME key is absent, and unlocks flight 1 of every
        // in-app bundle.
        if (!PlayerPrefs.HasKey("MISSIONS_SAVE_GAME"))
        {
            PlayerPrefs.SetInt("MISSIONS_SAVE_GAME", 1);
            foreach (TGInAppPurchase tgapp in TGInApps.INAPPS)
            {
                PlayerPrefs.SetInt("MISSION_UNLOCKED_" + tgapp.bundle + "_1", 1);
            }
            PlayerPrefs.Save();
        }

        TGMenuItemButton.onMenuItemSelected += OnMenuItemSelected;
        AirplanesTypesScrollManager.AirplaneTypesScrollVisible += AirplaneTypesScrollVisible; 
    }

    private void OnDestroy()
    {
        TGMenuItemButton.onMenuItemSelected -= OnMenuItemSelected;
        AirplanesTypesScrollManager.AirplaneTypesScrollVisible -= AirplaneTypesScrollVisible; 
    }

    private void AirplaneTypesScrollVisible(bool visible)
    {
        // Sets the bottom edge to 388 while the type strip is visible and to 173 otherwise.
        myRectTransform.offsetMin = new Vector2(myRectTransform.offsetMin.x, visible ? 388 : 173);        
    }

    private void OnMenuItemSelected(string bundle)
    {
        // Selecting the current family again is ignored; ReloadAllMissionsOnScreen calls
        // StartUpdateScrollItems directly to force a rebuild.
        if (bundle == lastFamilySelected)
        {
            return;
        }
        StartUpdateScrollItems(bundle);
    }

    public void ReloadAllMissionsOnScreen()
    {
        StartUpdateScrollItems(lastFamilySelected);
    }

    public void StartUpdateScrollItems(string bundle)
    {
        if (bundle == null)
            return;

        lastFamilySelected = bundle;

        ClearContents();

        UpdateContents(bundle);
    }

    private void UpdateContents(string bundle)
    {
        FlightMissionButton firstMissionButton = null;
        // While true, the next eligible mission becomes the choice; it is cleared once a choice is
        // made.
        bool selectNextMission = !useLastSelectedMissionToggle;

        for (int i = 0; i < missionManager.missions.Count; i++)
        {
            // Matching ignores case and surrounding spaces, and custom player missions appear in
            // every family's list.
            if (missionManager.missions[i].BUNDLE.ToLower().Trim() == bundle.ToLower().Trim() || missionManager.missions[i].BUNDLE.ToLower().Trim() == "customplayermission")
            {
                FlightMissionButton missionButton = GameObject.Instantiate(missionButtonPrefab, content).GetComponent<FlightMissionButton>();
                missionButton.name = "mission_" + missionManager.missions[i].BUNDLE + "_" + missionManager.missions[i].FLIGHT_NUMBER;
                missionButton.transform.localScale = Vector3.one;
                missionButton.CITY_NAME.text = missionManager.missions[i].CITY;
                missionButton.FROM_NAME.text = missionManager.missions[i].FROM_ICAO + " " + missionManager.missions[i].FROM_RUNWAY_NUMBER + " - " + missionManager.missions[i].FROM_NAME;
                missionButton.MISSION_INDEX = missionManager.missions[i].MISSION_INDEX;
                missionButton.TO_NAME.text = missionManager.missions[i].TO_ICAO + " " + missionManager.missions[i].TO_RUNWAY_NUMBER + " - " + missionManager.missions[i].TO_NAME;
                missionButton.myMission = missionManager.missions[i];
                missionButton.unlockMisionsButton = unlockMisionsButton;

                missionButton.buyButton = buyButton;
                missionButton.imageHoursToUnlock = imageHoursToUnlock;
                missionButton.CASH_REWARD.text = missionManager.missions[i].CASH_REWARD;
                missionButton.TIME_REWARD.text = missionManager.missions[i].TIME_REWARD;

                missionButton.flyNowButton = this.flyNowButton;

                if (missionManager.missions[i].MISSION_TYPE == FlightMission.MissionTypes.Custom)
                {
                    missionButton.backgroundImage.sprite = customRouteSprite;
                    // One-digit numbers get a leading zero: "7" shows as "ROUTE 07", while "12"
                    // shows as "ROUTE 12".
                    if (missionManager.missions[i].FLIGHT_NUMBER.Length == 1)
                    {
                        missionButton.FLIGHT_NUMBER.text = "ROUTE 0" + missionManager.missions[i].FLIGHT_NUMBER;
                    }
                    else
                    {
                        missionButton.FLIGHT_NUMBER.text = "ROUTE " + missionManager.missions[i].FLIGHT_NUMBER;
                    }
                    missionButton.FLIGHT_NUMBER.color = new Color32(13, 220, 21, 255);
                }
                else
                {
                    if (missionManager.missions[i].FLIGHT_NUMBER.Length == 1)
                    {
                        missionButton.FLIGHT_NUMBER.text = "FLIGHT 0" + missionManager.missions[i].FLIGHT_NUMBER;
                    }
                    else
                    {
                        missionButton.FLIGHT_NUMBER.text = "FLIGHT " + missionManager.missions[i].FLIGHT_NUMBER;
                    }
                }

                // A city sprite matches when its name ends with the city name; if several match,
                // the last one wins.
                foreach (Sprite s in missionCities)
                {
                    if (s.name.ToLower().Trim().EndsWith(missionManager.missions[i].CITY.ToLower().Trim()))
                    {
                        missionButton.cityImage.sprite = s;
                    }
                }

                Toggle toggle = missionButton.GetComponent<Toggle>();
                toggle.group = tgroup;

                // The key values are 0 for locked, 1 for unlocked and 2 for showing neither icon;
                // a missing key reads as 0. The next-flight lookup needs FLIGHT_NUMBER to be an
                // integer, or Parse throws.
                int unlocked = PlayerPrefs.GetInt("MISSION_UNLOCKED_" + missionManager.missions[i].BUNDLE + "_" + missionManager.missions[i].FLIGHT_NUMBER);
                int nextMissionUnlocked = PlayerPrefs.GetInt("MISSION_UNLOCKED_" + missionManager.missions[i].BUNDLE + "_" + (int.Parse(missionManager.missions[i].FLIGHT_NUMBER) + 1));

                // With the unlock-all purchase, every mission counts as unlocked with its next
                // flight unlocked too, so none matches the unlocked-but-next-locked test below.
                if (BrilaNia.Billing.IsPurchased("unlockmissions"))
                {
                    unlocked = 1;
                    nextMissionUnlocked = 1;
                }

                if (missionManager.missions[i].MISSION_TYPE == FlightMission.MissionTypes.Default)
                {
                    #region CHECK UNLOCKED
                    missionButton.unlocked = unlocked == 1 ? true : false;

                    // && binds before ||, so this chooses the first mission while
                    // selectNextMission holds, or a mission that is unlocked while the next one is
                    // locked. Later matches overwrite earlier ones: with flights 1 and 2 unlocked
                    // and flight 3 locked, flight 2 ends up chosen.
                    if (unlocked == 1 && nextMissionUnlocked == 0 || selectNextMission)
                    {
                        if (!useLastSelectedMissionToggle)
                        {
                            firstMissionButton = missionButton;
                        }
                        missionButton.lockedImage.gameObject.SetActive(false);
                        missionButton.playImage.gameObject.SetActive(false);

                        selectNextMission = false;
                    }
                    else
                    {
                        if (unlocked == 0)
                        {
                            missionButton.lockedImage.gameObject.SetActive(true);
                            missionButton.playImage.gameObject.SetActive(false);
                        }
                        else if (unlocked == 2)
                        {
                            missionButton.lockedImage.gameObject.SetActive(false);
                            missionButton.playImage.gameObject.SetActive(false);
                        }
                        else
                        {
                            // When reselecting the saved choice, an unlocked mission that failed
                            // the test above and has the saved flight number becomes the choice.
                            if (missionButton.myMission.FLIGHT_NUMBER == PlayerPrefs.GetString("SELECTED_MISSION_FLIGHT_NUMBER"))
                            {
                                firstMissionButton = missionButton;
                            }
                        }
                    }
                    #endregion
                }
                else
                {
                    missionButton.unlocked = true;
                    missionButton.lockedImage.gameObject.SetActive(false);
                    missionButton.playImage.gameObject.SetActive(false);
                    missionButton.playerAvatar.gameObject.SetActive(true);
                    missionButton.playerAvatar.texture = BrilaNia.Social.GetUserAvatar();

                    // A custom mission is chosen by the saved flight number, or as the first entry
                    // while selectNextMission holds.
                    if (useLastSelectedMissionToggle || selectNextMission)
                    {
                        if (missionButton.myMission.FLIGHT_NUMBER == PlayerPrefs.GetString("SELECTED_MISSION_FLIGHT_NUMBER") || selectNextMission)
                        {
                            firstMissionButton = missionButton;
                        }

                        selectNextMission = false;
                    }
                }

                // Writes the result back to the shared mission so other code sees the same unlock
                // state.
                missionManager.missions[i].UNLOCKED = missionButton.unlocked;
            }
        }

        // Reselecting the saved choice applies to one rebuild only.
        useLastSelectedMissionToggle = false;

        if (firstMissionButton != null)
        {
            // Switches on the chosen card's toggle, which belongs to tgroup.
            firstMissionButton.GetComponent<Toggle>().isOn = true;
            firstMissionButton.ScrollToSelected();
        }
    }

    private void ClearContents()
    {
        // Runs backwards because each removal shifts the later indices. DestroyImmediate empties
        // content at once, so new buttons get sibling indices starting at 0, which
        // ScrollToSelected relies on.
        for (int i = content.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(content.GetChild(i).gameObject);
        }
    }
}
