/*
 * Sets up a fixed flight through PlayerPrefs, stops the time of day and places one HUD marker per
 * child of airports over its screen position every frame. A once-per-second distance check
 * activates or deactivates markers, while Update hides off-camera markers by scaling them to zero.
 * The destination marker is drawn even when it is off-camera, clamped to the screen edge with a
 * pointer arrow. A second repeating call sends the destination distance and the nearer airport's
 * height to the aircraft altimeter correction.
 */
using UnityEngine;
using UnityEngine.UI;


public class TGScreenShoot : MonoBehaviour {

    public float fieldOfView = 30;

    Transform fromAirport, toAirport;
    Camera gameCamera;
    Vector2 canvasScalerResolution;

    public Transform airports;
    Transform[] lstAirports;

    /// <summary>
    /// Display labels. An airport child gets the first label that contains its name, and the
    /// newlines split each label into lines.
    /// </summary>
    string[] airportNames =
{
            "OIBA-Abumusa\nIsland Airport",
            "OIBS-Sirri\nIsland Airport",
            "OM01-Al Saqr\nField Airport",
            "OM11-Abu Dhabi\nNortheast Airport",
            "OMAA-Abu Dhabi\nIntl. Airport",
            "OMAD-Al Bateen\nExecutive Airport",
            "OMDB-Dubai\nIntl. Airport",
            "OMDM-Al\nMinhad Airbase",
            "OMFJ-Fujairah\nIntl. Airport",
            "OMRK-Ras\nAl Khaimah\nIntl. Airport",
            "OMSJ-Sharjah\nIntl. Airport",
            "OOKB-Khasab\nAirport",
            "OMDW-Al Maktoum\nIntl. Airport"
    };

    RectTransform[] lstAirportsOnHud;

    Vector3 scaleAirportHud = new Vector3(0.4f, 0.4f, 0.4f);

    int indiceMissionObjective;

    HUDAirport hudAirportMission;
    // Use this for initialization
    void Start() {
        // These keys are written and then read straight back, so these literal runways always
        // define the flight.
        PlayerPrefs.SetString("AIRCRAFT_TO_LOAD", "a380_800");
        PlayerPrefs.SetString("HUD_TO_LOAD", "HUD-PRO");
        PlayerPrefs.SetString("RUNWAY_FROM", "Runway_OMDB_30L_Threshold");
        PlayerPrefs.SetString("RUNWAY_TO", "Runway_OMRK_16_Threshold");
        string runwayFrom = PlayerPrefs.GetString("RUNWAY_FROM");
        string runwayTo = PlayerPrefs.GetString("RUNWAY_TO");
        // Takes the second underscore-separated field, for example "OMRK" from
        // "Runway_OMRK_16_Threshold", to pick the destination among the airport children.
        string airportMissionString = runwayTo.Split('_')[1];

        GameObject aircraft = FindObjectOfType<TGAircraft>().gameObject;
        GameObject hudControls = FindObjectOfType<HUDControls>().gameObject;
        GameObject fromAirportGameObject = GameObject.Find(runwayFrom);
        GameObject toAirportGameObject = GameObject.Find(runwayTo);
        fromAirport = fromAirportGameObject.transform;
        toAirport = toAirportGameObject.transform;

        lstAirports = new Transform[airports.childCount];
        lstAirportsOnHud = new RectTransform[airports.childCount];

        GameObject tempAirportMarkerHud = (GameObject)Resources.Load("Hud/AiportMarker");
        for (int i = 0; i < airports.childCount; i++)
        {
            lstAirports[i] = airports.GetChild(i);
            

            GameObject tempAirportHud = TGStaticsAndTools.InstantiateAtZero(tempAirportMarkerHud, hudControls.transform);
            lstAirportsOnHud[i] = tempAirportHud.GetComponent<RectTransform>();
            lstAirportsOnHud[i].localScale = scaleAirportHud;

            HUDAirport tempHudAirportScript = lstAirportsOnHud[i].GetComponent<HUDAirport>();

            //Para dar o nome correto de cada aeroporto
            string airportName = "Unknown";
            // The first label containing the child's name wins; a child with no match keeps
            // "Unknown".
            for (int k = 0; k < airportNames.Length; k++)
                if (airportNames[k].IndexOf(lstAirports[i].name) >= 0)
                {
                    airportName = airportNames[k];
                    break;
                }

            //diferenciar o aeroporto de origem do destino por meio da cor da seta
            if (lstAirports[i].name.IndexOf(airportMissionString) >= 0)
            {
                tempHudAirportScript.setIsDestination(); //para mudar a cor
                lstAirportsOnHud[i].localScale = scaleAirportHud * 1.5f;
                indiceMissionObjective = i;
                hudAirportMission = tempHudAirportScript;
            }

            tempHudAirportScript.setName(airportName, airports.GetChild(i));

        }

        CanvasScaler canvasScaler = hudControls.GetComponent<CanvasScaler>();
        canvasScalerResolution = canvasScaler.referenceResolution;

        gameCamera = FindObjectOfType<TGGameCamera>().GetComponent<Camera>();
        TOD_Time timeOfDayCycle = FindObjectOfType<TOD_Time>();
        // Stops the time-of-day cycle from advancing.
        timeOfDayCycle.ProgressTime = false;

        ShadowManager.maxAltitudeForRaycast = 5000;
        
        // The game camera and its first two children are the cameras whose field of view Update
        // sets.
        cameras = new Camera[3];
        cameras[0] = gameCamera;
        cameras[1] = gameCamera.transform.GetChild(0).GetComponent<Camera>();
        cameras[2] = gameCamera.transform.GetChild(1).GetComponent<Camera>();
        
        mouseOrbits = aircraft.GetComponentsInChildren<TGMouseOrbit>();
		
        // Both calls first run after 0.01 seconds and then repeat every second.
        InvokeRepeating("updateAltimeterCorrection", 0.01f, 1f);
        InvokeRepeating("updateAirportsVisibilityOnHud", 0.01f, 1f);

    }
    private Camera[] cameras;
    private TGMouseOrbit[] mouseOrbits;

    public float sumDistance;

    private void updateAirportsVisibilityOnHud()
    {
        for (int i = 0; i < lstAirports.Length; i++)
        {
            float distanceToAirport = (lstAirports[i].position - TGAircraft.aircraftTransform.position).sqrMagnitude;
            // This compares squared distance, so the threshold is about 7071 units. Markers of
            // airports closer than that are deactivated, and that includes the destination's
            // marker.
            if (distanceToAirport < 5e7f)
            {  //if plane is too closer, desactive the panel of the airport
                lstAirportsOnHud[i].gameObject.SetActive(false);
            }
            else
            {
                lstAirportsOnHud[i].gameObject.SetActive(true);
            }
        }
    }

    // Update is called once per frame
    void Update ()
    {
        // Re-applied every frame, so changing fieldOfView or sumDistance in the Inspector takes
        // effect at once.
        for (int i = 0; i < cameras.Length; i++)
        {
            cameras[i].fieldOfView = fieldOfView;
        }
        //zoom

        for (int i = 0; i < mouseOrbits.Length; i++)
        {
            mouseOrbits[i].sumFirstDistance = sumDistance;
        }

        if (lstAirports != null)
        {
			
			
            for (int i = 0; i < lstAirports.Length; i++)
            {
                RectTransform tempRect = lstAirportsOnHud[i];
                Vector3 pos = gameCamera.WorldToScreenPoint(lstAirports[i].position);
				
                // A positive z means the airport is in front of the camera; the destination goes
                // through this branch even when it is behind.
                bool show = pos.z > 0 || i == indiceMissionObjective; //pos > 0 = on camera; i == missao atual
                if (show)
                {
                    tempRect.localScale = (indiceMissionObjective == i) ? scaleAirportHud * 1.5f : scaleAirportHud;

                    // Normalizes the position to fractions of the screen width and height.
                    pos.x = pos.x / Screen.width;
                    pos.y = pos.y / Screen.height;

                    if (i == indiceMissionObjective)
                    {
                        // Clamps the destination to 0.05..0.95 horizontally and -0.1..0.95
                        // vertically.
                        pos.x = (pos.x <= 0.05f) ? 0.05f : ((pos.x >= 0.95f) ? 0.95f : pos.x);
                        pos.y = (pos.y <= -0.1f) ? -0.1f : ((pos.y >= 0.95f) ? 0.95f : pos.y);
                        // Behind the camera the marker goes to a side edge: a clamped 0.05 becomes
                        // 0.95 and any other x becomes 0.05. At a side edge, y is fixed at 0.7 and
                        // the arrow points toward that side.
                        if (pos.z < 0 || pos.x == 0.05f || pos.x == 0.95f)
                        {
                            pos.x = (pos.z < 0) ? ((pos.x == 0.05f) ? 0.95f : 0.05f) : pos.x;
                            pos.y = 0.7f;
                            hudAirportMission.setPointerArrow(true, (pos.x < 0.5f));
                        }
                        else
                        {
                            hudAirportMission.setPointerArrow(false, (pos.x < 0.5f));
                        }
                    }
                   

                    // Converts to canvas reference units measured from the middle. With a
                    // 1920-wide reference, x 0.95 becomes 0.95*1920 - 960 = 864.
                    pos.x = (pos.x * canvasScalerResolution.x) - (canvasScalerResolution.x / 2);
                    pos.y = (pos.y * canvasScalerResolution.y) - (canvasScalerResolution.y / 2);


                    tempRect.anchoredPosition = pos;


                }
                else
                {
                    // The marker is scaled to zero rather than deactivated, which leaves SetActive
                    // to the distance check.
                    tempRect.localScale = Vector3.zero;
                }
            }
        }
    }

    void updateAltimeterCorrection()
    {
        // The destination distance goes to the facade, and the altimeter uses the runway height of
        // whichever airport is nearer.
        float dstFrom = Vector3.Distance(fromAirport.position, TGAircraft.aircraftTransform.position);
        float dstTo = Vector3.Distance(toAirport.position, TGAircraft.aircraftTransform.position);
        TGAircraftFacade.setDistanceToAirport(dstTo);
        TGAircraft.aircraft.updateAltimeterCorrection((dstFrom < dstTo) ? fromAirport.position.y : toAirport.position.y);
    }



    /// <summary>
    /// Returns the world-space midpoint between the second and third vertices of the mesh's first
    /// triangle. When that edge is the diagonal of a quad, this is the quad's center.
    /// </summary>
    public static Vector3 GetQuadMiddle(GameObject quad)
    {
        Mesh mesh = quad.GetComponent<MeshFilter>().sharedMesh;
        Vector3 pos1 = quad.transform.TransformPoint(mesh.vertices[mesh.triangles[1]]);
        Vector3 pos2 = quad.transform.TransformPoint(mesh.vertices[mesh.triangles[2]]);
        return Vector3.MoveTowards(pos1, pos2, Vector3.Distance(pos1, pos2) / 2);
    }
}
