/*
 * Places landing markers in the world and draws a screen-space target over the next destination.
 * InitHelper detaches this object and builds a chain of waypoints back from the runway threshold;
 * TestWayPointsFsMissions instead builds waypoints from mission points and enables FS mission
 * mode. Update does nothing until one of these has run. Every 5 seconds it refreshes distance and
 * ETA and checks whether the aircraft is within 2500 units; every frame it projects the chosen
 * target onto the canvas.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using TMPro;

public class TGLandingHelper : MonoBehaviour {

	public TextMeshProUGUI textoDistance;

	public TextMeshProUGUI textoETA;
	public Image landingTargetImage;
	public RectTransform landingTarget;
	public RectTransform landingTargetToRotate;
	public List<RectTransform> landingMarkers = new List<RectTransform>();
	/// <summary>
	/// Layer name resolved in InitHelper and applied to this object and its markers.
	/// </summary>
	public string layerToRender = "Runway";

	/// <summary>
	/// Runway threshold pose from which InitHelper lays out the approach waypoints.
	/// </summary>
	public Vector3 thresholdLandingPosition;
	public Quaternion thresholdLandingRotation;

	public CanvasScaler canvasScaler;

	/// <summary>
	/// Canvas reference resolution, used to turn screen pixels into anchored positions.
	/// </summary>
	private Vector2 canvasScalerResolution;
	private Transform[] waypointsLanding;
	private Camera gameCamera;
	private int myLayer;
	private float timeElapsed;
	/// <summary>
	/// True when the aircraft was within 2500 units of the tracked waypoint at the last 5-second
	/// check.
	/// </summary>
	private bool showArrowsOnAirport;
	/// <summary>
	/// Set by TestWayPointsFsMissions; makes Update follow fsMission.CurrentWay.
	/// </summary>
	private bool isFSMission;
	public FSMissionController fsMission;

	private SetaPointToMission hudArrow;
	// Use this for initialization

	public void InitHelper(){
		myLayer = LayerMask.NameToLayer (layerToRender);
		transform.SetParent (null); //desacopla do HUD pra controlar as posições em mundo
		RectTransform myRect = GetComponent<RectTransform>();
		myRect.localScale = new Vector3 (1f, 1f, 1f);
		// One world waypoint per marker; index 0 sits at the threshold, and each higher index lies
		// 1500 units further back and 150 higher, so index 2 is 3000 back and 300 up.
		waypointsLanding = new Transform[landingMarkers.Count];
		for(int i = 0 ; i < waypointsLanding.Length; i++){
			GameObject point = new GameObject ("w-landing");
			waypointsLanding[i] = point.transform;
			point.transform.position = thresholdLandingPosition;
			point.transform.rotation = thresholdLandingRotation;
			// Turns the approach 90 degrees about the threshold's own up axis; both translations
			// below run in this rotated local space.
			point.transform.Rotate (0, 90f, 0, Space.Self);
			point.transform.Translate (new Vector3 (0, 0, -1) * 1500f * i);
			point.transform.Translate (new Vector3 (0, 1, 0) * 150f * i);
			// Each point faces the threshold, so its marker points along the approach.
			point.transform.LookAt (thresholdLandingPosition);
			landingMarkers [i].position = point.transform.position;
			landingMarkers [i].rotation = point.transform.rotation;
			// worldPositionStays is true, so the pose computed above survives reparenting.
			point.transform.SetParent (TGGameManager.Instance.worldTransform, true);  //coloca o waypoint na raiz do mapa como pais
			landingMarkers [i].gameObject.layer = myLayer;
		}

		// Camera that Update uses every frame to project targets to the screen.
		gameCamera = TGAircraft.aircraft.cameraManager.gameCamera.gameCamera;
		canvasScalerResolution = canvasScaler.referenceResolution;
		gameObject.layer = myLayer;
	}

	/*
	 * Se for missão de FS então vai ser chamado este metodo para alterar a lista de landingMarkers
	 * Cuidado ao alterar a logica no updateHelper()
	 */
	public void TestWayPointsFsMissions(List<Transform> points)
	{
		// After this is set, Update reads fsMission.CurrentWay as an index into waypointsLanding.
		isFSMission = true;

		// Replaces any waypoints from InitHelper; each new object copies its mission point's pose.
		waypointsLanding = new Transform[points.Count];
		for (int i = 0; i < points.Count; i++)
		{
			GameObject point = new GameObject("WaypointMarker" + i);
			waypointsLanding[i] = point.transform;
			point.transform.position = points [i].position;
			point.transform.rotation = points [i].rotation;

			//new gameobject to be rendered // cria se não EXISTIR um gameobject novo
			if (i >= landingMarkers.Count)
			{
				// Extra markers are cloned from the first one, so landingMarkers needs at least
				// one entry; the clone starts at the point's pose and joins the same parent.
				GameObject copy = Instantiate(landingMarkers[0].gameObject, point.transform.position, point.transform.rotation);				
				landingMarkers.Add(copy.GetComponent<RectTransform>());
				copy.transform.SetParent (landingMarkers[0].parent, true);
			} else
			{				
				landingMarkers [i].position = point.transform.position;
				landingMarkers [i].rotation = point.transform.rotation;
			}
			point.transform.SetParent(TGGameManager.Instance.worldTransform, true);  //coloca o waypoint na raiz do mapa como pais

			// Labels are 1-based, so point 0 reads "Checkpoint: 1".
			landingMarkers [i].GetComponentInChildren<TextMeshProUGUI>().text = "Checkpoint: " + (i+1);
			landingMarkers [i].localScale = Vector3.one;
			landingMarkers [i].gameObject.layer = myLayer;
		}

		// Every marker except the last in the list gets an FSWaypointLookToPlayer component.
		for (int i = 0; i < landingMarkers.Count; i++) {
			if (i != landingMarkers.Count - 1) {
				landingMarkers[i].gameObject.AddComponent<FSWaypointLookToPlayer>();
			} 
		}
	}

	void Update () {
		
		// Searched for again each frame until a SetaPointToMission exists in the scene.
		if(hudArrow == null)
			hudArrow = FindObjectOfType<SetaPointToMission>();

		// Empty until InitHelper or TestWayPointsFsMissions has built waypoints.
		if (waypointsLanding == null)
			return;
		
		timeElapsed += Time.deltaTime;
		// The first refresh comes only once more than 5 seconds have accumulated.
		if (timeElapsed > 5) {
			timeElapsed = 0;
			float dist;
			if (isFSMission) {
				// In FS mode distance is measured to the current mission waypoint, otherwise to
				// the outermost approach point at the last index.
				dist = Vector3.Distance (TGAircraft.aircraftTransform.position, waypointsLanding [fsMission.CurrentWay].position);
			} else {
				dist = Vector3.Distance (TGAircraft.aircraftTransform.position, waypointsLanding [waypointsLanding.Length - 1].position);	
			}
			// At 2400 units the flag becomes true, which later makes the non-FS marker switch to
			// index 0, the threshold.
			showArrowsOnAirport = dist < 2500;
			textoDistance.text = "DISTANCE: " + TGAircraftFacade.getDistanceToAirport() + " km";
			textoETA.text = "ETA: " + TGAircraftFacade.getETA();
		}

		RectTransform landingTargetRect = landingTarget;
		Vector3 posMarker = Vector3.zero;

		if (isFSMission) {			
			// Mission targets take precedence; once past the last target the marker falls back to
			// the final mission WayPoint.
			if (fsMission.Targets.Count > 0) {
				if (fsMission.CurrentWay < fsMission.Targets.Count) {
					posMarker = gameCamera.WorldToScreenPoint (fsMission.Targets[fsMission.CurrentWay].position);
				} else {
					posMarker = gameCamera.WorldToScreenPoint (fsMission.WayPoint[fsMission.WayPoint.Count-1].position);
				}
			} else if(fsMission.CurrentWay < waypointsLanding.Length){				
				posMarker = gameCamera.WorldToScreenPoint (waypointsLanding [fsMission.CurrentWay].position);
			}
		} else {
			if (TGGameManager.Instance == null || TGGameManager.Instance.waypointsToPass == null)
				return;

			// Far out, the marker shows the outermost approach point; within 2500 units it
			// switches to the threshold point.
			int idx = showArrowsOnAirport? 0 : waypointsLanding.Length -1;
			// With no waypoints left to pass, the HUD arrow is also retargeted; otherwise the
			// marker tracks the first remaining waypoint.
			if (TGGameManager.Instance.waypointsToPass.Count == 0) {
				posMarker = gameCamera.WorldToScreenPoint (waypointsLanding [idx].position);
				if(hudArrow != null && hudArrow.toLook != waypointsLanding [idx])
					hudArrow.toLook = waypointsLanding [idx];
			} else {		
				posMarker = gameCamera.WorldToScreenPoint (TGGameManager.Instance.waypointsToPass [0].transform.position);	
			}
		}

		// Lifts the marker 120 pixels above the projected point.
		posMarker.y += 120;	

		//projeta o alvo na tela
		bool isActive = posMarker.z > 0;

		// WorldToScreenPoint gives positive z only for points in front of the camera; points
		// behind it hide the marker through zero scale.
		if (isActive) {
			landingTargetRect.localScale = new Vector3 (1, 1, 1);
			// Pixels become 0-to-1 screen fractions, then canvas units centred on the middle: x =
			// 960 on a 1920-wide screen with 1920 reference width gives 0.5, then 0.
			posMarker.x = posMarker.x / Screen.width;
			posMarker.y = posMarker.y / Screen.height;

			posMarker.x = posMarker.x * canvasScalerResolution.x - canvasScalerResolution.x / 2f;
			posMarker.y = posMarker.y * canvasScalerResolution.y - canvasScalerResolution.y / 2f;

			landingTargetRect.anchoredPosition = posMarker;
			// Spins the inner graphic 1 degree about y every frame.
			landingTargetToRotate.Rotate (0, 1f, 0);
		} else {
			landingTargetRect.localScale = Vector3.zero;
		}	
			
	}
}
