/*
 * Loads a flight scene from the mission choices stored in PlayerPrefs and keeps it running each
 * frame. Start instantiates the city terrain, landmarks, HUD, aircraft, livery materials, GPS
 * canvas and mission waypoints, and sets up runway thresholds for departure and destination.
 * Update keeps the aircraft near the origin by shifting the world root. It also counts airborne
 * time, feeds altimeter correction and distance to the destination, and moves a plane icon on the
 * GPS map. Static fields (Instance, cityName, toAirport, selectedMission) are shared with other
 * scripts. Start must set cityName before anything calls GetWorldPosition or LoadMonument, because
 * both branch on it.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TGGameManager : MonoBehaviour
{
	public static string cityName = null;

	public static Dictionary<string, CityPosition> cityPositions;

	public static TGGameManager Instance;

	public static bool isFsMission;

	public static bool isTutorial;

	public static Vector3 toAirport;

	public TGCityBuildingsSpawner cityBuildingsSpawner;

	[HideInInspector]
	public Vector3 worldOffset;

	[HideInInspector]
	public Transform worldTransform;

	/// <summary>
	/// The aircraft may move up to this far from the origin on x or z before MoveWorldIfNeeded
	/// recentres the world.
	/// </summary>
	private const float maxWorldPos = 10000f;

	private const float minWorldPos = -10000f;

	private Vector3 fromAirport;

	/// <summary>
	/// Threshold position as placed at Start, before any world shift. The working copy is
	/// recomputed from it and worldOffset, so repeated shifts do not add up rounding error.
	/// </summary>
	private Vector3 fromAirportOriginal;

	private TGMinimapController MinimapController;

	private SaveAndLoadGame saveAndLoad;

	private Vector3 toAirportOriginal;

	public static FlightMission selectedMission;

	[HideInInspector]
	public float FlightHours;

	public GameObject waypointObject;

	private RectTransform waypointsParent;

	[HideInInspector]
	public List<GameObject> waypointsToPass;

	[HideInInspector]
	public int totalWaypoints;

	private SetaPointToMission hudArrow;

	public Sprite planeIconSprite;

	public static string FSMissionDescription;

	/// <summary>
	/// Frame counter for spawning buildings: Update spawns one building on every fourth frame.
	/// </summary>
	private int spawnBuildingSkip;

	private GameObject airplaneIcon;

	private GPSMissionsManager gpsManager;

	/// <summary>
	/// Width of the current city's map area in world units, set as a side effect of
	/// GetWorldPosition and read by Update to place the GPS plane icon.
	/// </summary>
	private float worldX;

	private float worldY;

	private RectTransform airplaneIconRectT;

	/// <summary>
	/// Latitude/longitude bounds of a city map, in degrees.
	/// </summary>
	public class CityPosition
	{
		public float bottomDegrees;

		public float leftDegrees;

		public float rightDegrees;

		public float topDegrees;
	}

	public static string GetFlightHour()
	{
		return GetFormattedTime(Instance.FlightHours);
	}

	/// <summary>
	/// totaltime is in hours. 1.5 gives "01h30m". 0.01 is under a minute, so it returns seconds:
	/// 0.01*3600 = 36, giving "00m36s". With remove0Hour, 0.5 gives "30m". The under-a-minute check
	/// runs first, so it wins over remove0Hour.
	/// </summary>
	public static string GetFormattedTime(float totaltime, bool remove0Hour = false)
	{
		float hours = Mathf.Floor(totaltime);
		float minutes = (totaltime - hours) * 60f;
		if (hours == 0f && minutes < 1f)
		{
			return "00m" + ((int)(totaltime * 3600f)).ToString("D2") + "s";
		}
		if (remove0Hour && (int)hours == 0)
		{
			return ((int)minutes).ToString("D2") + "m";
		}
		return ((int)hours).ToString("D2") + "h" + ((int)minutes).ToString("D2") + "m";
	}

	private void Start()
	{
		FlightHours = 0f;
		spawnBuildingSkip = 0;
		// A tutorial config, if present in the scene, is initialized before anything else reads
		// mission settings.
		if (FindObjectOfType<TutorialConfigSet>() != null)
		{
			FindObjectOfType<TutorialConfigSet>().Initialize();
		}
		InitializeCityPositions();
		worldOffset = Vector3.zero;
		// A non-zero value is the index of a saved game to restore. Negative values skip loading
		// here and also skip the orbit camera and fade-out further down.
		int savedGameIndex = PlayerPrefs.GetInt("IS_NEW_GAME");
		int indexToLoad = -1;
		if (savedGameIndex != 0)
		{
			saveAndLoad = FindObjectOfType<SaveAndLoadGame>();
			indexToLoad = savedGameIndex;
			if (indexToLoad >= 0)
			{
				saveAndLoad.loadGame(indexToLoad);
			}
		}
		// Normalised to lowercase without spaces, e.g. "New York" becomes "newyork", which is the
		// form GetWorldPosition, LoadMonument and cityPositions compare against.
		cityName = PlayerPrefs.GetString("SELECTED_MISSION_CITY").ToLower().Replace(" ", string.Empty);
		string fromIcao = PlayerPrefs.GetString("SELECTED_MISSION_FROM_ICAO");
		string toIcao = PlayerPrefs.GetString("SELECTED_MISSION_TO_ICAO");
		// A mission that starts or ends in the air reuses the other airport for runway data. If
		// both are "INAIR", neither is replaced.
		if (fromIcao == "INAIR")
		{
			fromIcao = toIcao;
		}
		if (toIcao == "INAIR")
		{
			toIcao = fromIcao;
		}
		Instance = this;
		cityBuildingsSpawner = new TGCityBuildingsSpawner();
		// The resource path repeats the city name as folder and prefab name; cityName is then
		// taken from the loaded prefab's name.
		GameObject cityPrefab = Resources.Load<GameObject>("Terrain/World/" + cityName + "/" + cityName);
		cityName = cityPrefab.name;
		worldTransform = Instantiate(cityPrefab).transform;
		LoadMonument();
		AirportData fromAirportData = GameObject.Find(fromIcao).GetComponent<AirportData>();
		int fromRunwayIndex = -1;
		string fromRunwayNumber = PlayerPrefs.GetString("SELECTED_MISSION_FROM_RUNWAY_NUMBER");
		// Runway names are expected as "Runway_<icao>_<number>_Threshold". Stripping the prefix
		// and suffix leaves the number to match, e.g. "Runway_<icao>_09_Threshold" leaves "09".
		for (int i = 0; i < fromAirportData.Names.Length; i++)
		{
			if (fromAirportData.Names[i].Replace("Runway_" + fromIcao + "_", string.Empty).Replace("_Threshold", string.Empty) == fromRunwayNumber)
			{
				fromRunwayIndex = i;
				break;
			}
		}
		// No runway matched: the unmatched number is logged and a random runway of the airport is
		// used instead.
		if (fromRunwayIndex == -1)
		{
			Debug.LogError(fromRunwayNumber);
			fromRunwayIndex = Random.Range(0, fromAirportData.Positions.Length);
		}
		GameObject hud = Instantiate(Resources.Load<GameObject>("Hud/HUD-FLYWINGS"));
		waypointsParent = hud.transform.Find("Layout/LandingHelper").GetComponent<RectTransform>();
		string aircraftPrefabPath = PlayerPrefs.GetString("SELECTED_MISSION_AIRCRAFT_PREFAB");
		GameObject aircraftObject = Instantiate(Resources.Load<GameObject>(aircraftPrefabPath));
		aircraftObject.GetComponent<TGAircraft>().init();
		hud.GetComponent<HUDReferenceToDisables>().hudFadeOut.gameObject.SetActive(true);
		isFsMission = PlayerPrefs.GetInt("IsFSMission") == 1;
		// Ordinary missions start on the runway threshold, with the aircraft turned 90° about its
		// own up axis from the stored threshold rotation. FS missions keep the prefab's pose here.
		if (!isFsMission)
		{
			aircraftObject.transform.position = fromAirportData.Positions[fromRunwayIndex];
			aircraftObject.transform.rotation = fromAirportData.Rotations[fromRunwayIndex];
			aircraftObject.transform.Rotate(0f, 90f, 0f, Space.Self);
		}
		// Parented without keeping world position, so the spawners sit at their prefab offset
		// relative to the aircraft and move with it.
		Instantiate(Resources.Load<GameObject>("AirplaneSpawners")).transform.SetParent(aircraftObject.transform, false);
		GameObject toAirportObject = GameObject.Find(toIcao);
		AirportData toAirportData = toAirportObject.GetComponent<AirportData>();
		int toRunwayIndex = -1;
		string toRunwayNumber = PlayerPrefs.GetString("SELECTED_MISSION_TO_RUNWAY_NUMBER");
		for (int j = 0; j < toAirportData.Names.Length; j++)
		{
			if (toAirportData.Names[j].Replace("Runway_" + toIcao + "_", string.Empty).Replace("_Threshold", string.Empty) == toRunwayNumber)
			{
				toRunwayIndex = j;
				break;
			}
		}
		TGAircraftFacade.missionStartingAirport = fromIcao;
		TGAircraftFacade.missionEndingAirport = toIcao;
		// Tagging lets other scripts find the destination airport by tag.
		GameObject.Find(TGAircraftFacade.missionEndingAirport).tag = "DESTINATIONAIRPORT";
		if (toRunwayIndex == -1)
		{
			Debug.LogError(toRunwayNumber);
			toRunwayIndex = Random.Range(0, toAirportData.Positions.Length);
		}
		TGLandingHelper landingHelper = FindObjectOfType<TGLandingHelper>();
		landingHelper.thresholdLandingPosition = toAirportData.Positions[toRunwayIndex];
		landingHelper.thresholdLandingRotation = toAirportData.Rotations[toRunwayIndex];
		landingHelper.InitHelper();
		// The static toAirport and the private fromAirport are working copies that
		// MoveWorldIfNeeded shifts; the originals keep the values from before any world shift.
		toAirport = landingHelper.thresholdLandingPosition;
		toAirportOriginal = toAirport;
		fromAirport = fromAirportData.Positions[fromRunwayIndex];
		fromAirportOriginal = fromAirport;
		MinimapController = FindObjectOfType<TGMinimapController>();
		MinimapController.Initialize(toAirportObject, cityName);
		TGAircraftCreator aircraftCreator = FindObjectOfType<TGAircraftCreator>();
		string liveryAirplanePath = PlayerPrefs.GetString("SELECTED_MISSION_AIRCRAFT_LIVERY_AIRPLANE");
		string liveryOpacityPath = PlayerPrefs.GetString("SELECTED_MISSION_AIRCRAFT_LIVERY_OPACITY");
		Material airplaneMaterial = Resources.Load(liveryAirplanePath) as Material;
		Material opacityMaterial = Resources.Load(liveryOpacityPath) as Material;
		aircraftCreator.airplane.GetComponent<SkinnedMeshRenderer>().material = airplaneMaterial;
		aircraftCreator.opacity.GetComponent<SkinnedMeshRenderer>().material = opacityMaterial;
		opacityMaterial.SetFloat("_ShadowIntensity", 0.15f);
		// Reparented under the world root, keeping its world position, so it moves together with
		// the city when the world is shifted.
		GameObject.Find("LandingHelper").transform.SetParent(worldTransform, true);
		TGAircraftInfo aircraftInfo = FindObjectOfType<TGAircraftInfo>();
		Material cabineMaterial = (Material)Resources.Load("Aircraft/Materials/" + aircraftInfo.materialCabine);
		Material cabineOpacityMaterial = (Material)Resources.Load("Aircraft/Materials/" + aircraftInfo.materialCabineOpacity);
		SetMaterialTo(aircraftCreator.cabine, cabineMaterial);
		SetMaterialTo(aircraftCreator.cabineOpacity, cabineOpacityMaterial);
		// After their material is set, the cabin opacity renderers are switched off, whichever
		// renderer type the object has.
		MeshRenderer cabineOpacityMeshRenderer = aircraftCreator.cabineOpacity.GetComponent<MeshRenderer>();
		SkinnedMeshRenderer cabineOpacitySkinnedRenderer = aircraftCreator.cabineOpacity.GetComponent<SkinnedMeshRenderer>();
		if (cabineOpacityMeshRenderer != null)
		{
			cabineOpacityMeshRenderer.enabled = false;
		}
		if (cabineOpacitySkinnedRenderer != null)
		{
			cabineOpacitySkinnedRenderer.enabled = false;
		}
		if (savedGameIndex != 0)
		{
			if (indexToLoad >= 0)
			{
				saveAndLoad.loadAircraftState(aircraftObject.GetComponent<TGAircraft>());
			}
		}
		else
		{
			TGAircraftFacade.changeCamera(TGAircraftFacade.Cameras.orbit, PlayerChoice: false);
			Invoke("FadeOut", 0.5f);
		}
		if (isFsMission)
		{
			Instantiate(Resources.Load<GameObject>(PlayerPrefs.GetString("FSMissionPrefab")));
		}
		// hudArrow must be found before LoadWaypoints, which points it at the first waypoint.
		// LoadGPS must run first too, because waypoints read their fixes from the GPS canvas.
		hudArrow = FindObjectOfType<SetaPointToMission>();
		GPSMissionsManager gps = LoadGPS(hud);
		LoadWaypoints(gps);
		// Cities without landmarks or waypoints never called GetWorldPosition yet. This call only
		// fills worldX/worldY for the GPS icon mapping in Update.
		if (worldX == 0f)
		{
			GetWorldPosition(0f, 0f, 0f);
		}
	}

	/// <summary>
	/// The first and last mission points are skipped; only the points in between become waypoints.
	/// With 5 points, indices 1, 2 and 3 create 3 waypoints, and the HUD arrow aims at the one from
	/// index 1. With no mission, the list stays empty and totalWaypoints is 0.
	/// </summary>
	private void LoadWaypoints(GPSMissionsManager gps)
	{
		waypointsToPass = new List<GameObject>();
		if (selectedMission == null)
		{
			totalWaypoints = 0;
			return;
		}
		for (int i = 0; i < selectedMission.points.Count; i++)
		{
			if (i != 0 && i != selectedMission.points.Count - 1)
			{
				GameObject waypoint = Instantiate(waypointObject);
				// The point's index picks a child under the first child of the GPS fixes parent;
				// its FixInfo gives the name and coordinates.
				FixInfo fixInfo = gps.fixesParent.GetChild(0).GetChild(selectedMission.points[i].index).GetComponent<FixInfo>();
				waypoint.AddComponent<AirWaypointBehaviour>().SetText(fixInfo.name, this);
				waypoint.transform.position = GetWorldPosition(fixInfo.latitude, 1000f, fixInfo.longitude);
				// Parented without keeping world position, so the computed vector, at a height of
				// 1000, becomes the local position under the landing helper HUD rect.
				waypoint.transform.SetParent(waypointsParent, false);
				waypointsToPass.Add(waypoint);
				if (i == 1)
				{
					hudArrow.toLook = waypoint.transform;
				}
			}
		}
		totalWaypoints = waypointsToPass.Count;
	}

	/// <summary>
	/// Searches the HUD's first child for the "HUD-Pause" panel and builds the GPS canvas inside
	/// it; returns null if no such panel exists.
	/// </summary>
	private GPSMissionsManager LoadGPS(GameObject hudInstantiated)
	{
		for (int i = 0; i < hudInstantiated.transform.GetChild(0).childCount; i++)
		{
			GameObject hudPanel = hudInstantiated.transform.GetChild(0).GetChild(i).gameObject;
			if (hudPanel.name == "HUD-Pause")
			{
				GameObject canvasGps = Instantiate(Resources.Load<GameObject>("CanvasGPS"));
				gpsManager = canvasGps.GetComponentInChildren<GPSMissionsManager>();
				// The GPS manager is set up in game-scene mode with the delete-route button
				// hidden, in the call order shown.
				gpsManager.Initialize(false);
				gpsManager.SetToGameSceneModeBefore();
				gpsManager.ShowHideDeleteRouteButton(false);
				gpsManager.SetToGameSceneModeAfter();
				canvasGps.transform.SetParent(hudPanel.transform, true);
				RectTransform canvasRect = canvasGps.GetComponent<RectTransform>();
				// Scale, anchored position and size delta are reset after reparenting. Placing it
				// first among its siblings draws it behind the rest of the pause panel.
				canvasRect.localScale = Vector3.one;
				canvasRect.anchoredPosition = Vector2.zero;
				canvasRect.sizeDelta = Vector2.zero;
				canvasRect.SetAsFirstSibling();
				// The plane icon lives under the fixes parent, so it shares the map's coordinate
				// space; Update sets its anchored position each frame.
				airplaneIcon = new GameObject("planeIcon");
				airplaneIcon.AddComponent<Image>().sprite = planeIconSprite;
				airplaneIcon.transform.SetParent(gpsManager.fixesParent, worldPositionStays: true);
				return gpsManager;
			}
		}
		return null;
	}

	/// <summary>
	/// Places landmark prefabs for some cities at fixed coordinates converted by GetWorldPosition,
	/// as children of the world root so they move with world shifts. Cities not listed get none.
	/// </summary>
	private void LoadMonument()
	{
		GameObject monumentPrefab = null;
		if (cityName == "newyork")
		{
			monumentPrefab = Resources.Load<GameObject>("Statue_Of_Liberty");
			Instantiate(monumentPrefab, GetWorldPosition(40.68919f, 0f, -74.044464f), Quaternion.Euler(0f, 134f, 0f), worldTransform);
		}
		else if (cityName == "washington")
		{
			monumentPrefab = Resources.Load<GameObject>("White_House");
			Instantiate(monumentPrefab, GetWorldPosition(38.897648f, 0f, -77.03654f), Quaternion.Euler(0f, 180f, 0f), worldTransform);
			monumentPrefab = Resources.Load<GameObject>("Pentagon");
			Instantiate(monumentPrefab, GetWorldPosition(38.871006f, 0f, -77.05598f), Quaternion.Euler(0f, 0f, 0f), worldTransform);
		}
		else if (cityName == "hawaii")
		{
			monumentPrefab = Resources.Load<GameObject>("Carrier");
			Instantiate(monumentPrefab, GetWorldPosition(19.81048f, 0f, -156.0069f), Quaternion.Euler(0f, 50f, 0f), worldTransform);
			Instantiate(monumentPrefab, GetWorldPosition(20.833918f, 0f, -156.11658f), Quaternion.Euler(0f, 139f, 0f), worldTransform);
			Instantiate(monumentPrefab, GetWorldPosition(21.330359f, 0f, -158.13257f), Quaternion.Euler(0f, -6f, 0f), worldTransform);
		}
		else if (cityName == "seattle")
		{
			monumentPrefab = Resources.Load<GameObject>("Carrier");
			Instantiate(monumentPrefab, GetWorldPosition(47.587025f, -0.5f, -122.35304f), Quaternion.Euler(0f, 90f, 0f), worldTransform);
		}
		else if (cityName == "lasvegas")
		{
			monumentPrefab = Resources.Load<GameObject>("Tanks");
			Instantiate(monumentPrefab, GetWorldPosition(36.21178f, 112f, -115.19465f), Quaternion.Euler(0f, 0f, 0f), worldTransform);
			Instantiate(monumentPrefab, GetWorldPosition(36.22743f, 100.5f, -115.03904f), Quaternion.Euler(0f, -48.5f, 0f), worldTransform);
		}
		else if (cityName == "saintmartin")
		{
			monumentPrefab = Resources.Load<GameObject>("Carrier");
			Instantiate(monumentPrefab, GetWorldPosition(18.034384f, 0f, -63.10695f), Quaternion.Euler(0f, 50f, 0f), worldTransform);
			Instantiate(monumentPrefab, GetWorldPosition(18.11255f, 0f, -63.067253f), Quaternion.Euler(0f, -88.32f, 0f), worldTransform);
		}
		else if (cityName == "losangeles")
		{
			monumentPrefab = Resources.Load<GameObject>("Tanks");
			Instantiate(monumentPrefab, GetWorldPosition(34.259785f, 16.5f, -118.40642f), Quaternion.Euler(0f, 49.153f, 0f), worldTransform);
		}
		else if (cityName == "sanfrancisco")
		{
			monumentPrefab = Resources.Load<GameObject>("Tanks");
			Instantiate(monumentPrefab, GetWorldPosition(38.257008f, 8f, -122.6083f), Quaternion.Euler(0f, 36.387f, 0f), worldTransform);
			monumentPrefab = Resources.Load<GameObject>("Carrier");
			Instantiate(monumentPrefab, GetWorldPosition(37.762184f, 0f, -122.52144f), Quaternion.Euler(0f, 0f, 0f), worldTransform);
		}
	}

	/// <summary>
	/// Great-circle distance by the spherical law of cosines. The angle in degrees times 60 gives
	/// nautical miles, and times 1.1515 statute miles. 'K' converts to kilometres, 'N' to nautical
	/// miles, and any other char returns statute miles.
	/// </summary>
	public static float DistanceTo(float lat1, float lon1, float lat2, float lon2, char unit = 'K')
	{
		float radLat1 = Mathf.PI * lat1 / 180f;
		float radLat2 = Mathf.PI * lat2 / 180f;
		float theta = lon1 - lon2;
		float radTheta = Mathf.PI * theta / 180f;
		float dist = Mathf.Sin(radLat1) * Mathf.Sin(radLat2) + Mathf.Cos(radLat1) * Mathf.Cos(radLat2) * Mathf.Cos(radTheta);
		// Clamping keeps float rounding (e.g. 1.0000001 for identical points) from making Acos
		// return NaN.
		dist = Mathf.Acos(Mathf.Clamp(dist, -1f, 1f));
		dist = dist * 180f / Mathf.PI;
		dist = dist * 60f * 1.1515f;
		switch (unit)
		{
		case 'K':
			return dist * 1.609344f;
		case 'N':
			return dist * 0.8684f;
		default:
			return dist;
		}
	}

	private void FadeOut()
	{
		HUDFadeOut.fadeOut(true);
	}

	/// <summary>
	/// Maps latitude/longitude linearly into a worldX by worldY rectangle centred on the origin:
	/// longitude to x, latitude to z, Ypos passed through. For newyork (127000 units), the left
	/// edge longitude gives x = -63500, the right edge gives +63500, and the middle latitude gives
	/// z = 0.
	/// </summary>
	private Vector3 GetWorldPosition(float latitude, float Ypos, float longitude)
	{
		float topDegrees = 0f;
		float bottomDegrees = 0f;
		float leftDegrees = 0f;
		float rightDegrees = 0f;
		// Reset before the city switch, so worldX/worldY always reflect the city of the latest
		// call.
		worldX = 0f;
		worldY = 0f;
		if (cityName == "newyork")
		{
			topDegrees = 41.20722f;
			leftDegrees = -74.55474f;
			bottomDegrees = 40.342316f;
			rightDegrees = -73.412605f;
			worldY = 127000f;
			worldX = 127000f;
		}
		else if (cityName == "chicago")
		{
			topDegrees = 42.845078f;
			leftDegrees = -89.55926f;
			bottomDegrees = 41.14759f;
			rightDegrees = -87.27497f;
			worldY = 254000.5f;
			worldX = 254001f;
		}
		else if (cityName == "hawaii")
		{
			topDegrees = 22.42806f;
			leftDegrees = -160.30504f;
			bottomDegrees = 17.211405f;
			rightDegrees = -154.7575f;
			worldY = 616858.4f;
			worldX = -616858f;
		}
		else if (cityName == "lasvegas")
		{
			topDegrees = 37.33238f;
			leftDegrees = -116.4243f;
			bottomDegrees = 35.494255f;
			rightDegrees = -114.14002f;
			worldY = 254000.5f;
			worldX = -254001f;
		}
		else if (cityName == "losangeles")
		{
			topDegrees = 34.451515f;
			leftDegrees = -118.69436f;
			bottomDegrees = 32.546833f;
			rightDegrees = -116.41008f;
			worldY = 254000.5f;
			worldX = -254001f;
		}
		else if (cityName == "saintmartin")
		{
			topDegrees = 18.300522f;
			leftDegrees = -63.211147f;
			bottomDegrees = 17.868166f;
			rightDegrees = -62.75632f;
			worldY = 50574.375f;
			worldX = -50574.5f;
		}
		else if (cityName == "sanfrancisco")
		{
			topDegrees = 38.741745f;
			leftDegrees = -123.03603f;
			bottomDegrees = 36.937946f;
			rightDegrees = -120.751755f;
			worldY = 254000.5f;
			worldX = -254001f;
		}
		else if (cityName == "seattle")
		{
			topDegrees = 48.583168f;
			leftDegrees = -123.96764f;
			bottomDegrees = 47.049408f;
			rightDegrees = -121.683365f;
			worldY = 254000.5f;
			worldX = -254000f;
		}
		else if (cityName == "sidney")
		{
			topDegrees = -33.574085f;
			leftDegrees = 150.27184f;
			bottomDegrees = -34.462677f;
			rightDegrees = 151.34393f;
			worldY = 119211f;
			worldX = -119212f;
		}
		else if (cityName == "washington")
		{
			topDegrees = 39.784496f;
			leftDegrees = -78.209305f;
			bottomDegrees = 38.00683f;
			rightDegrees = -75.925026f;
			worldY = 254000.5f;
			worldX = -254001f;
		}
		float latitudeSpan = topDegrees - bottomDegrees;
		float longitudeSpan = rightDegrees - leftDegrees;
		// Some cities store a negative size; only the magnitude is used.
		worldY = Mathf.Abs(worldY);
		worldX = Mathf.Abs(worldX);
		float halfWorldY = worldY / 2f;
		float halfWorldX = worldX / 2f;
		float x = (longitude - leftDegrees) / longitudeSpan * worldX - halfWorldX;
		float z = (latitude - bottomDegrees) / latitudeSpan * worldY - halfWorldY;
		return new Vector3(x, Ypos, z);
	}

	/// <summary>
	/// Builds the static bounds table keyed by normalised city name, with the same bounds as
	/// GetWorldPosition. It is replaced on every Start.
	/// </summary>
	private void InitializeCityPositions()
	{
		Dictionary<string, CityPosition> dictionary = new Dictionary<string, CityPosition>();
		dictionary.Add("newyork", new CityPosition
		{
			topDegrees = 41.20722f,
			leftDegrees = -74.55474f,
			bottomDegrees = 40.342316f,
			rightDegrees = -73.412605f
		});
		dictionary.Add("chicago", new CityPosition
		{
			topDegrees = 42.845078f,
			leftDegrees = -89.55926f,
			bottomDegrees = 41.14759f,
			rightDegrees = -87.27497f
		});
		dictionary.Add("hawaii", new CityPosition
		{
			topDegrees = 22.42806f,
			leftDegrees = -160.30504f,
			bottomDegrees = 17.211405f,
			rightDegrees = -154.7575f
		});
		dictionary.Add("lasvegas", new CityPosition
		{
			topDegrees = 37.33238f,
			leftDegrees = -116.4243f,
			bottomDegrees = 35.494255f,
			rightDegrees = -114.14002f
		});
		dictionary.Add("losangeles", new CityPosition
		{
			topDegrees = 34.451515f,
			leftDegrees = -118.69436f,
			bottomDegrees = 32.546833f,
			rightDegrees = -116.41008f
		});
		dictionary.Add("saintmartin", new CityPosition
		{
			topDegrees = 18.300522f,
			leftDegrees = -63.211147f,
			bottomDegrees = 17.868166f,
			rightDegrees = -62.75632f
		});
		dictionary.Add("sanfrancisco", new CityPosition
		{
			topDegrees = 38.741745f,
			leftDegrees = -123.03603f,
			bottomDegrees = 36.937946f,
			rightDegrees = -120.751755f
		});
		dictionary.Add("seattle", new CityPosition
		{
			topDegrees = 48.583168f,
			leftDegrees = -123.96764f,
			bottomDegrees = 47.049408f,
			rightDegrees = -121.683365f
		});
		dictionary.Add("sidney", new CityPosition
		{
			topDegrees = -33.574085f,
			leftDegrees = 150.27184f,
			bottomDegrees = -34.462677f,
			rightDegrees = 151.34393f
		});
		dictionary.Add("washington", new CityPosition
		{
			topDegrees = 39.784496f,
			leftDegrees = -78.209305f,
			bottomDegrees = 38.00683f,
			rightDegrees = -75.925026f
		});
		cityPositions = dictionary;
	}

	/// <summary>
	/// Floating-origin step. When the aircraft passes ±10000 on x or z, the world root is moved
	/// back by the aircraft's horizontal position and the aircraft is set to x = z = 0, keeping its
	/// height. E.g. aircraft at (10500, y, 200) shifts the world by (-10500, 0, -200). worldOffset
	/// then equals minus the root position, which is (10500, 0, 200) if the root started at the
	/// origin.
	/// </summary>
	private void MoveWorldIfNeeded()
	{
		if (TGAircraft.aircraftTransform == null || !(TGAircraft.aircraftTransform.position.x > maxWorldPos || TGAircraft.aircraftTransform.position.x < minWorldPos || TGAircraft.aircraftTransform.position.z > maxWorldPos || TGAircraft.aircraftTransform.position.z < minWorldPos))
		{
			return;
		}
		worldTransform.position -= new Vector3(TGAircraft.aircraftTransform.position.x, 0f, TGAircraft.aircraftTransform.position.z);
		worldOffset = -worldTransform.position;
		// Airport positions are rebuilt from the originals, so they stay in the same shifted frame
		// as the aircraft.
		toAirport = toAirportOriginal - worldOffset;
		fromAirport = fromAirportOriginal - worldOffset;
		TGAircraft.aircraftTransform.position = new Vector3(0f, TGAircraft.aircraftTransform.position.y, 0f);
	}

	/// <summary>
	/// Collapses the renderer to a single material slot holding mat. A MeshRenderer is preferred
	/// over a SkinnedMeshRenderer. The object's name is logged if it has neither, and a null object
	/// is ignored.
	/// </summary>
	private void SetMaterialTo(GameObject obj, Material mat)
	{
		if (obj != null)
		{
			MeshRenderer meshRenderer = obj.GetComponent<MeshRenderer>();
			if (meshRenderer != null)
			{
				meshRenderer.materials = new Material[1];
				meshRenderer.material = mat;
				return;
			}
			SkinnedMeshRenderer skinnedMeshRenderer = obj.GetComponent<SkinnedMeshRenderer>();
			if (skinnedMeshRenderer != null)
			{
				skinnedMeshRenderer.materials = new Material[1];
				skinnedMeshRenderer.material = mat;
			}
			else
			{
				Debug.Log("Nao encontrou mesh para aplicar material: " + obj.name);
			}
		}
	}

	private void Update()
	{
		if (TGAircraft.aircraftTransform != null)
		{
			MoveWorldIfNeeded();
			UpdateAltimeterCorrection();
			// The counter reaches 4 on every fourth frame, so one building is spawned per four
			// frames.
			spawnBuildingSkip++;
			if (spawnBuildingSkip > 3)
			{
				cityBuildingsSpawner.SpawnBuilding();
				spawnBuildingSkip = 0;
			}
			MinimapController.UpdateMinimap(worldOffset);
			// Time is counted only while airborne and not paused. Dividing by timeScale turns
			// scaled frame time back into real seconds, and /3600 gives hours: deltaTime 0.032 at
			// timeScale 2 adds 0.016 s.
			if (Time.deltaTime != 0f && Time.timeScale != 0f && !TGAircraft.aircraft.wheelsManager.isGrounded())
			{
				FlightHours += Time.deltaTime / Time.timeScale / 3600f;
			}
			// Adding worldOffset undoes the world shifts and gives the position in the frame
			// GetWorldPosition uses.
			Vector3 worldPosition = TGAircraft.aircraftTransform.position + worldOffset;
			// Maps the city rectangle onto a 2048 by 2048 map centred at 0. For newyork, x = 0
			// gives iconX 0 and x = 63500 gives (127000/127000)*2048-1024 = 1024.
			float iconX = worldPosition.x + worldX / 2f;
			iconX /= worldX;
			iconX *= 2048f;
			iconX -= 1024f;
			float iconY = worldPosition.z + worldY / 2f;
			iconY /= worldY;
			iconY *= 2048f;
			iconY -= 1024f;
			// The RectTransform is fetched once and cached; the Image added in LoadGPS gives the
			// icon one.
			if (airplaneIconRectT == null)
			{
				airplaneIconRectT = airplaneIcon.GetComponent<RectTransform>();
			}
			airplaneIconRectT.anchoredPosition = new Vector2(iconX, iconY);
			airplaneIconRectT.rotation = MinimapController.PlayerMinimapIcon.rotation;
			// Square icon sized from the width of the GPS manager's airport icon size.
			airplaneIconRectT.sizeDelta = new Vector2(gpsManager.newAirportSizeDelta.x, gpsManager.newAirportSizeDelta.x);
		}
	}

	/// <summary>
	/// Reports the distance to the destination threshold. Altimeter correction uses the height of
	/// whichever threshold is nearer, departure or destination. Both distances are measured in the
	/// current shifted frame.
	/// </summary>
	private void UpdateAltimeterCorrection()
	{
		if (TGAircraft.aircraftTransform != null && TGAircraft.aircraft != null)
		{
			float distanceFromDeparture = Vector3.Distance(fromAirport, TGAircraft.aircraftTransform.position);
			float distanceToDestination = Vector3.Distance(toAirport, TGAircraft.aircraftTransform.position);
			TGAircraftFacade.setDistanceToAirport(distanceToDestination);
			TGAircraft.aircraft.updateAltimeterCorrection((distanceFromDeparture < distanceToDestination) ? fromAirport.y : toAirport.y);
		}
	}

	/// <summary>
	/// Waypoints must be passed in order: only the first one left in the list is accepted and
	/// destroyed; any other is ignored. When none remain, the HUD arrow turns to the airport point
	/// of HUDControls; otherwise it aims at the next waypoint.
	/// </summary>
	public void PassedWaypoint(AirWaypointBehaviour waypoint)
	{
		if (waypointsToPass.Count > 0 && waypointsToPass[0] == waypoint.gameObject)
		{
			waypointsToPass.RemoveAt(0);
			Destroy(waypoint.gameObject);
			if (waypointsToPass.Count == 0)
			{
				hudArrow.toLook = FindObjectOfType<HUDControls>().airportPoint.transform;
			}
			else
			{
				hudArrow.toLook = waypointsToPass[0].transform;
			}
		}
	}
}
