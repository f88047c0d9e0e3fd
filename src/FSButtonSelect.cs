/*
 * Flight-school mission button. Selecting it records it as the current mission in the shared
 * FlightSchoolReader and shows the unlock or fly button depending on IsLocked. It then writes the
 * mission's aircraft, airports, runways, livery and prefab paths to PlayerPrefs. In play mode it
 * also replaces the preview aircraft: the new one is spawned from Resources, stripped of flight
 * behaviour, scaled by aircraft type and handed to the camera controller, and a coroutine applies
 * the mission livery slightly later. fsReader.PreviousMissionsSelected is the shared selection
 * state, and each new selection clears the highlight on the button stored there.
 */
using TMPro;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FSButtonSelect : MonoBehaviour
{
    public FlightSchoolReader fsReader;
    public TextMeshProUGUI Title;
    public TextMeshProUGUI FromAirport;
    public TextMeshProUGUI ToAirport;
    public TextMeshProUGUI AirplaneName;
    public TextMeshProUGUI MoneyReward;
    public TextMeshProUGUI HourReward;
    public string HourRewardString = string.Empty;
    public TextMeshProUGUI LongDescriptionBitmap;
    public GameObject SelectedObj;
    public GameObject Triangles;
    /// <summary>
    /// Position of this mission in fsReader.AllMissions; every per-mission lookup and the saved
    /// LAST_FSMISSION_SELECTED value use it.
    /// </summary>
    public int Index;
    public Image MissionState;
    public Image CityImage;

    public RectTransform SelectedRect;
    public bool IsSelected;

    [Header("1 unlocked, and 0 locked")]
    public int IsLocked;

    public List<FSButtonSelect> Children = new List<FSButtonSelect>();

    /// <summary>
    /// Bare prefab name taken from the mission entry; SelectAirplane adds the "Aircraft/" folder
    /// when loading it.
    /// </summary>
    public string aircraftPrefab;
    private GameObject airplaneInstance;

    /// <summary>
    /// Swaps the two shared action buttons on the reader, so exactly one of UnlockMissionsBtn and
    /// FlyBtn is visible for the current mission.
    /// </summary>
    private void CheckThisMissionLocked()
    {
        if (IsLocked == 0)
        {
            fsReader.UnlockMissionsBtn.SetActive(true);
            fsReader.FlyBtn.SetActive(false);
        }
        else
        {
            fsReader.UnlockMissionsBtn.SetActive(false);
            fsReader.FlyBtn.SetActive(true);
        }
    }

    public void SelectBtn()
    {
        HUDClickSound.playClickSound();
        // Check if locked
        CheckThisMissionLocked();

        // Prevent clock on selected Mission
        if (IsSelected && fsReader.PreviousMissionsSelected == this)
            return;

        // Makes the fade image opaque almost at once; FadeOut clears it again, hiding the aircraft
        // swap behind it.
        fsReader.fsZoom.FadeImg.CrossFadeAlpha(1f, 0.01f, true);
        StartCoroutine(FadeOut());

        LoadMissionAirplane();
        IsSelected = true;
    }

    private IEnumerator FadeOut()
    {
        // Holds the image opaque for 0.25 s, then fades it out over 1 s.
        yield return new WaitForSeconds(0.25f);
        fsReader.fsZoom.FadeImg.CrossFadeAlpha(0f, 1f, true);
    }


    public void LoadMissionAirplane()
    {
        // Clears the highlight and selection flag on the previously selected button before this
        // one takes over the shared slot.
        if (fsReader.PreviousMissionsSelected != null)
        {
            fsReader.PreviousMissionsSelected.IsSelected = false;
            fsReader.PreviousMissionsSelected.SelectedObj.SetActive(false);
            fsReader.PreviousMissionsSelected.Triangles.SetActive(false);
        }
        CheckThisMissionLocked();
        fsReader.PreviousMissionsSelected = this;

        SelectedObj.SetActive(true);
        Triangles.SetActive(true);

        // The aircraft key stores the "Aircraft/" path, while the aircraftPrefab field keeps the
        // bare name.
        PlayerPrefs.SetInt("LAST_FSMISSION_SELECTED", Index);
        PlayerPrefs.SetString("SELECTED_MISSION_AIRCRAFT_PREFAB", "Aircraft/" + fsReader.AllMissions[Index].Airplane);
        aircraftPrefab = fsReader.AllMissions[Index].Airplane;
        PlayerPrefs.SetString("SELECTED_MISSION_CITY", fsReader.AllMissions[Index].city);
        // ICAO codes are stored upper-cased, so "sbgr" in the mission data is saved as "SBGR".
        PlayerPrefs.SetString("SELECTED_MISSION_FROM_ICAO", fsReader.AllMissions[Index].from.ToUpper());
        PlayerPrefs.SetString("SELECTED_MISSION_TO_ICAO", fsReader.AllMissions[Index].to.ToUpper());
        PlayerPrefs.SetString("SELECTED_MISSION_FROM_RUNWAY_NUMBER", fsReader.AllMissions[Index].fromRunway);
        PlayerPrefs.SetString("SELECTED_MISSION_TO_RUNWAY_NUMBER", fsReader.AllMissions[Index].toRunway);
        PlayerPrefs.SetString("SELECTED_MISSION_AIRCRAFT_LIVERY_AIRPLANE", fsReader.AllMissions[Index].livery);
        PlayerPrefs.SetString("SELECTED_MISSION_AIRCRAFT_LIVERY_OPACITY", fsReader.AllMissions[Index].opacity);

        PlayerPrefs.SetString("FSMissionPrefab", "MissionPrefabs/" + fsReader.AllMissions[Index].Path);
        // Flushes all the keys above to disk in one step.
        PlayerPrefs.Save();

        TGGameManager.FSMissionDescription = LongDescriptionBitmap.text;

        // Saving the selection works outside play mode, but spawning the preview only happens
        // while the game is running.
        if (Application.isPlaying)
            SelectAirplane();


    }

    private void SelectAirplane()
    {
        // if it has an existing airplane, destroy it of course
        TGAircraft previousAircraft = FindObjectOfType<TGAircraft>();
        if (previousAircraft != null)
        {
            Destroy(previousAircraft.gameObject);
        }
        // instantiate the new airplane
        airplaneInstance = Instantiate(Resources.Load<GameObject>("Aircraft/" + aircraftPrefab));

        // adjust the position of the airplane in a menu format
        TGAircraftInfo tgInfo = airplaneInstance.GetComponent<TGAircraftInfo>();
        // Renames the spawned aircraft's GameObject to this button's name.
        tgInfo.name = gameObject.name;
        // Height scales with size but stays between 2000 and 3500: size 60 gives 3500, size 30
        // gives 2000 after clamping, and size 120 is capped at 3500.
        airplaneInstance.transform.position = new Vector3(0, Mathf.Clamp(3500f * (tgInfo.aircraftSize / 60), 2000, 3500), 0);

        fsReader.instantiatedAirplane = airplaneInstance;

        // Strips flight behaviour first; the camera is set up afterwards, and TGAircraft is
        // disabled last.
        ProcessAirplane();

        // The livery is applied by the coroutine after a delay, not within this call.
        StartCoroutine(LiverySelected());

        TGAircraft simpleAircraft = airplaneInstance.GetComponent<TGAircraft>();
        SetCameraView(tgInfo, simpleAircraft.isTailWheel);

        simpleAircraft.enabled = false;

    }

    /// <summary>
    /// Returns false when either the airplane or the opacity mesh has a SkinnedMeshRenderer whose
    /// material is null. An object with no renderer at all passes the check.
    /// </summary>
    bool CheckIfMaterialIsOk()
    {
        TGAircraftCreator creator = FindObjectOfType<TGAircraftCreator>();
        SkinnedMeshRenderer skinnedAirplane = creator.airplane.GetComponent<SkinnedMeshRenderer>();
        if (skinnedAirplane != null && skinnedAirplane.material == null)
        {
            Debug.Log("material com problema");
            return false;
        }
        SkinnedMeshRenderer skinnedOpacity = creator.opacity.GetComponent<SkinnedMeshRenderer>();
        if (skinnedOpacity != null && skinnedOpacity.material == null)
        {
            Debug.Log("material com problema");
            return false;
        }
        return true;
    }

    private void ProcessAirplane()
    {

        TGAircraft simpleAircraft = airplaneInstance.GetComponent<TGAircraft>();

        // Made kinematic straight away; the Rigidbody itself is only removed at the end of this
        // method.
        airplaneInstance.GetComponent<Rigidbody>().isKinematic = true;

        GameObject[] lst = simpleAircraft.aircraftCreator.lstLightsVetor;

        // Destroy the Aircaft Red Light, So we don't have to make work the light toogle script in this menu
        float maxZ = -999;
        int maxZIndex = 0;
        for (int i = 0; i < lst.Length; i++)
        {
            float recentZ = lst[i].transform.position.z;
            if (recentZ > maxZ) { maxZ = recentZ; maxZIndex = i; }
        }
        TGLight tgL = lst[maxZIndex].GetComponent<TGLight>();
        if (tgL.glowTransform != null) tgL.glowTransform.localScale = Vector3.zero;
        if (tgL.projectionTransform != null) tgL.projectionTransform.localScale = Vector3.zero;
        Destroy(tgL);
        lst[maxZIndex].transform.localScale = Vector3.zero;

        // Throttle
        TGEnginesManager tgM = airplaneInstance.GetComponent<TGEnginesManager>();
        // Locks every engine at full power, and CancelInvoke stops any calls the engine scripts
        // have scheduled, so the values stay at 1; the shared throttle is also set to 1.
        if (tgM) { foreach (TGTurbineManager tu in tgM.engines) { tu.percentPower = 1; tu.percentPowerNext = 1; tu.CancelInvoke(); } TGAircraftFacade.throttle = 1; }

        // Set Light Trasnform from game to menu
        TGLight[] lights = simpleAircraft.GetComponentsInChildren<TGLight>();
        for (int i = 0; i < lights.Length; i++)
        {
            // Light effects are pointed at the menu's main camera in place of the aircraft's own
            // cameras, which are destroyed below.
            lights[i].cameraTransform = Camera.main.transform;
        }

        // Set Volume Light Trasnform from game to menu
        TGVolumeLight[] vLights = simpleAircraft.GetComponentsInChildren<TGVolumeLight>();
        for (int i = 0; i < vLights.Length; i++)
        {
            vLights[i].cameraTransform = Camera.main.transform;
        }



        // Removes the aircraft's own camera rig, the destroy handling, the shadow, the
        // centre-of-mass script and the Rigidbody, leaving a static display model.
        Transform cameraParent = simpleAircraft.transform.Find("CAMERAS");
        Destroy(cameraParent.gameObject);

        TGDestroyAircraft destroyAircraft = simpleAircraft.GetComponentInChildren<TGDestroyAircraft>();
        Destroy(destroyAircraft);

        ShadowManager shadowManager = airplaneInstance.GetComponentInChildren<ShadowManager>();
        shadowManager.shadowTrasform.localScale = Vector3.zero;
        shadowManager.enabled = false;

        TGCenterOfMass tgCenterOfMass = simpleAircraft.GetComponentInChildren<TGCenterOfMass>();
        tgCenterOfMass.enabled = false;

        Destroy(simpleAircraft.GetComponent<Rigidbody>());

    }

    private void SetCameraView(TGAircraftInfo info, bool isTailWheel)
    {
        float size = info.aircraftSize;
        // Target on-screen size per aircraft type; types not listed keep 60.
        float bigness = 60;
        // Creates an empty object at the aircraft pivot for the camera to aim at; WW2 aircraft
        // raise it by 1 unit.
        GameObject interestingTransform = new GameObject("target_camera");
        interestingTransform.transform.position = info.transform.position;
        switch (info.aircraftType)
        {
            case TGAircraftBuilder.AircraftPadrao.Cessna:
                bigness = 45;
                break;
            case TGAircraftBuilder.AircraftPadrao.Fighter:
                bigness = 70;
                break;
            case TGAircraftBuilder.AircraftPadrao.Jato:
                bigness = 60;
                break;
            case TGAircraftBuilder.AircraftPadrao.WW2:
                bigness = 40;
                interestingTransform.transform.position = info.transform.position + new Vector3(0, 1, 0);
                break;
        }
        // Parented with its world position kept, so it follows the aircraft's transform, including
        // the scaling below.
        interestingTransform.transform.SetParent(info.transform, true);
        CameraAnimationController cameraController = FindObjectOfType<CameraAnimationController>();
        cameraController.SetTarget(interestingTransform.transform, size);
        // Uniform scale is bigness / size. For example, a Cessna of size 15 gets 45 / 15 = 3, and
        // a jet of size 120 gets 60 / 120 = 0.5, so different aircraft appear at a similar size.
        info.transform.localScale = new Vector3(bigness / size, bigness / size, bigness / size);



        if (isTailWheel)
        {
            // Uses the first GameObject in the scene named "Model" and pitches it by -14 degrees
            // about x for tail-wheel aircraft.
            GameObject model = GameObject.Find("Model");
            model.transform.Rotate(new Vector3(-14, 0, 0));
        }
    }

    private IEnumerator LiverySelected()
    {
        // Runs after the current frame has rendered, plus 0.05 s, so it acts on the aircraft
        // created by the SelectAirplane call that started it.
        yield return new WaitForEndOfFrame();
        yield return new WaitForSeconds(0.05f);
        TGAircraftCreator creator = FindObjectOfType<TGAircraftCreator>();
        string airplaneMaterialString = fsReader.AllMissions[Index].livery;
        string opacityMaterialString = fsReader.AllMissions[Index].opacity;
        // Livery and opacity are loaded as raw Resources paths from the mission entry, with no
        // folder prefix added.
        Material airplaneMaterial = Resources.Load(airplaneMaterialString) as Material;
        Material opacityMaterial = Resources.Load(opacityMaterialString) as Material;
        SkinnedMeshRenderer skinnedAirplane = creator.airplane.GetComponent<SkinnedMeshRenderer>();
        if (skinnedAirplane)
        {
            skinnedAirplane.material = airplaneMaterial;
        }
        else
        {
            Debug.LogError("SkinnedMeshRenderer AIRPLANE not found for: " + fsReader.AllMissions[Index].Airplane);
        }
        SkinnedMeshRenderer skinnedOpacity = creator.opacity.GetComponent<SkinnedMeshRenderer>();
        if (skinnedOpacity)
        {
            skinnedOpacity.material = opacityMaterial;
        }
        else
        {
            Debug.LogError("SkinnedMeshRenderer OPACITY not found for: " + fsReader.AllMissions[Index].Airplane);
        }
        // Additional lights are always off, and we dont give them to player
        opacityMaterial.SetFloat("_ShadowIntensity", 0);
        // Navigation lights always on
        airplaneMaterial.SetFloat("_Lights", 1);
        opacityMaterial.SetFloat("_Lights", 1);



        // Hides the creator's particle object and then forces a garbage collection after the
        // aircraft swap.
        creator.particleShuriken.SetActive(false);
        System.GC.Collect();
    }

}
