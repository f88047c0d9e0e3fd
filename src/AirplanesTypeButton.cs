/*
 * A menu button for one aircraft type: it fades itself in according to its scroll position, and
 * when selected it records the choice in PlayerPrefs, fades an overlay in, then spawns or reuses
 * the preview aircraft loaded from Resources/Aircraft. The static airplaneInstance is the one
 * preview shared by every button; CreateAirplane replaces it only when the prefab differs, strips
 * flight components from new instances in ProcessAirplane, rescales and targets the camera in
 * SetCameraView, and raises OnAircraftSelected. Scroll canvas groups are made non-interactive when
 * the swap starts and re-enabled when that event is raised.
 */
using UnityEngine;
using System.Collections;
using TMPro;
using UnityEngine.UI;
using System;


public class AirplanesTypeButton : MonoBehaviour
{

	/// <summary>
	/// Shared by all buttons; AirplaneSelected compares its name and CreateAirplane its prefab to
	/// decide whether a swap is needed.
	/// </summary>
	public static GameObject airplaneInstance = null;

	public TextMeshProUGUI TEXT_AIRPLANENAME;
	public CanvasGroup myCanvasGroup;

	public string myBundle;
	public string aircraftPrefab;
	public GameObject AirplaneInstanceForNonStaticUse;

	public Image fadeinout;

	public CanvasGroup[] scrollCanvasGroup;

	public static event Action<TGAircraftInfo> OnAircraftSelected;

	/// <summary>
	/// Counts selections; the click sound plays only on even counts, e.g. the 2nd, 4th and 6th
	/// call.
	/// </summary>
	int ctdSound;

	Coroutine fadeOut;

	/// <summary>
	/// Position 0 shows at once; others start invisible and appear after position/20 seconds, e.g.
	/// position 5 waits 0.25 s.
	/// </summary>
	public void Initialize (int scrollPosition)
	{
		if (scrollPosition == 0) 
		{
			myCanvasGroup.alpha = 1;
		} 
		else 
		{
			myCanvasGroup.alpha = 0;
			StartCoroutine (Show(scrollPosition / 20f));
		}
	}

	public IEnumerator Show(float delay)
	{
		yield return new WaitForSeconds (delay);

		// The text fade lasts twenty times the current frame's delta time.
		TEXT_AIRPLANENAME.CrossFadeAlpha (1, 20 * Time.deltaTime, true);

		// Alpha rises 0.05 per frame, so full opacity takes about 20 frames; the final assignment
		// sets exactly 1.
		while (myCanvasGroup.alpha < 1) {
			myCanvasGroup.alpha += 0.05f;
			yield return new WaitForEndOfFrame ();
		}
		
		myCanvasGroup.alpha = 1;
	}


	


	public void AirplaneSelected (bool toggled)
	{
		if(FindObjectOfType<ButtonBackScript>() != null)
		{
			FindObjectOfType<ButtonBackScript>().SetAirplaneState(TEXT_AIRPLANENAME.text);
		}

		ctdSound++;
		if(ctdSound%2==0)
		{
			HUDClickSound.playClickSound();
		}

		// Reselecting the button whose name matches the current preview does nothing unless
		// returning from flight school; otherwise the overlay fades in to cover the swap.
		if(!FSGoToFlightSchool.backFromFS && airplaneInstance != null)
		{
			if(airplaneInstance.name == gameObject.name)
			{
				return;
			}
			
		fadeinout.CrossFadeAlpha(1f,0.5f,true);

		}

		FSGoToFlightSchool.LastSelectedTypeByn = this;
		// The last selected type is remembered per bundle, keyed by this object's name.
		PlayerPrefs.SetString ("LAST_AIRPLANE_TYPE_SELECTED_"+myBundle, gameObject.name);
		PlayerPrefs.Save ();
		System.GC.Collect ();
		// Stopping a pending fade before restarting it means a tap made during the half-second
		// wait cancels the earlier swap, so only the latest selection reaches CreateAirplane.
		if (fadeOut != null) StopCoroutine(fadeOut);
		fadeOut = StartCoroutine(FadeOut());

		// The type bar is hidden on the first selection only, while the static flag is still set.
		if (AirplanesTypesScrollManager.runOnceHideScroll) 
		{			
			AirplanesTypesScrollManager.runOnceHideScroll = false;
			FindObjectOfType<AirplanesTypesScrollManager>().HideAirplanesTypeBar();
		}
	}


	/// <summary>
	/// The half-second wait matches the overlay's 0.5 s fade-in before the aircraft is swapped; the
	/// overlay then fades out over 1 s.
	/// </summary>
	IEnumerator FadeOut()
	{
		EnableScrollCanvasGroups(false);		
		yield return new WaitForSeconds(0.5f);
		
		CreateAirplane ();
		fadeinout.CrossFadeAlpha(0f,1f,true);

		yield return null;
	}

	void CreateAirplane()
	{

		bool isToCreateAircraft = true;
        
        

		// An existing preview whose TGAircraftInfo reports the same prefab is kept, so it is only
		// renamed, repositioned and retargeted.
		if (airplaneInstance!=null) 
		{
			TGAircraftInfo aircraftInfo = airplaneInstance.GetComponent<TGAircraftInfo>();
			if(aircraftInfo.prefabName == aircraftPrefab)
			{
				isToCreateAircraft = false;
			}
		}
		
		if(isToCreateAircraft)
		{
			if (airplaneInstance!=null) 
			{
				// The old preview is removed immediately and both references cleared before the
				// new prefab is loaded.
				DestroyImmediate (airplaneInstance);
				airplaneInstance = null;
				AirplaneInstanceForNonStaticUse = null;
			}

            // The prefab path is persisted with the same "Aircraft/" prefix used for the load
            // below.
            PlayerPrefs.SetString("SELECTED_MISSION_AIRCRAFT_PREFAB", "Aircraft/" + aircraftPrefab);
            PlayerPrefs.Save();

            airplaneInstance = Instantiate (Resources.Load<GameObject>("Aircraft/"+aircraftPrefab));
		}
		
		AirplaneInstanceForNonStaticUse = airplaneInstance;
		
		TGAircraftInfo airplaneInfo = airplaneInstance.GetComponent<TGAircraftInfo>();
		airplaneInfo.name = gameObject.name;
		
		// Height is 3500 × size/60 clamped to 2000–3500: size 60 gives 3500, larger sizes cap at
		// 3500, and size 30 hits the 2000 floor.
		airplaneInstance.transform.position = new Vector3 (0, Mathf.Clamp ((3500 * (airplaneInfo.aircraftSize / 60)), 2000, 3500), 0);
		
		if (isToCreateAircraft) {
			// Only fresh instances are stripped; a reused preview was already processed when it
			// was created.
			ProcessAirplane ();
		}
		
		TGAircraft aircraft = airplaneInstance.GetComponent<TGAircraft> ();
		
		// The tail-wheel tilt applies only to new instances, since Rotate is cumulative and a
		// reused model already carries it.
		SetCameraView(airplaneInfo,isToCreateAircraft && aircraft.isTailWheel);

		

		aircraft.enabled = false;
		
		
		// Scroll interaction is restored only when a listener is subscribed; with none, the scroll
		// groups stay non-interactive.
		if (OnAircraftSelected != null && airplaneInfo != null) 
		{
			OnAircraftSelected.Invoke(airplaneInfo);
			EnableScrollCanvasGroups(true);
			
		}
		// Move pivot to posicao do centro-> acerta o eixo do aviao
     
			Transform airplaneTran = airplaneInstance.transform;
			// Looks for a Model child whose name contains the pivot marker; if none is found,
			// airplaneModel remains Model itself.
			Transform airplaneModel = airplaneTran.Find("Model");
			
			for(int i = 0 ; i < airplaneModel.childCount; i ++)
			{
				if (airplaneModel.GetChild (i).name.IndexOf("[PIVOT_CENTER_OF_GRAVITY") >= 0) {
					
					airplaneModel = airplaneModel.GetChild (i);
					break;
				}
			}
			
			if (airplaneModel == null) {
				return;
			}
			
			float modelCenterY = airplaneModel.localPosition.y;
			
			// Every child named target_camera is moved to the pivot's local height.
			for(int i = 0 ; i < airplaneTran.childCount; i ++)
			{
				if (airplaneTran.GetChild (i).name == "target_camera") {
					
					Vector3 posTarCamera = airplaneTran.GetChild (i).transform.localPosition;
					posTarCamera.y = modelCenterY;
					airplaneTran.GetChild (i).transform.localPosition = posTarCamera;
				}
			}
	}

	/// <summary>
	/// Returns false when the creator's airplane or opacity skinned mesh has no material; objects
	/// without a SkinnedMeshRenderer pass.
	/// </summary>
	bool CheckIfMaterialIsOk()
	{	
		TGAircraftCreator aircraftCreator = FindObjectOfType<TGAircraftCreator> ();
		
		SkinnedMeshRenderer airPlaneRenderer = aircraftCreator.airplane.GetComponent<SkinnedMeshRenderer>();
		if(airPlaneRenderer != null)
		{
			if(airPlaneRenderer.material == null)
			{
				Debug.Log("material com problema");
				return false;
			}
			
		}
		
		SkinnedMeshRenderer airOpacityRenderer = aircraftCreator.opacity.GetComponent<SkinnedMeshRenderer>();
		if(airOpacityRenderer != null)
		{
			if(airOpacityRenderer.material == null)
			{
				Debug.Log("material com problema");
				return false;
			}
			
		}
		
		return true;
		
	}

	/// <summary>
	/// Turns a flight-ready aircraft into a display model. Its physics body is made kinematic and
	/// later removed, engines are pinned at full power and lights are given the main camera. The
	/// camera rig and destroy handler are removed, and the shadow and centre of mass are disabled.
	/// </summary>
	void ProcessAirplane()
	{
		
		TGAircraft aircraft = airplaneInstance.GetComponent<TGAircraft> ();
		
		airplaneInstance.GetComponent<Rigidbody> ().isKinematic = true;
		
		GameObject[] luzes = aircraft.aircraftCreator.lstLightsVetor;
		
		
		// Picks the light with the greatest world z as the front light, then hides it by zeroing
		// its glow, projection and own scale and destroying its TGLight.
		float biggerz = -999;
		int postmpbiggerz = 0;
		
		for(int i = 0 ; i < luzes.Length ; i++){
			
			float tmpz = luzes[i].transform.position.z;
			
			if(tmpz > biggerz)
			{
				biggerz = tmpz;
				postmpbiggerz = i;
			}
		}
		
		
		TGLight lightfront = luzes[postmpbiggerz].GetComponent<TGLight>();
		if(lightfront.glowTransform != null)
		lightfront.glowTransform.localScale = Vector3.zero;
		if(lightfront.projectionTransform != null)
		lightfront.projectionTransform.localScale = Vector3.zero;
		Destroy(lightfront);
		// Subtracting the scale from itself sets it to zero.
		luzes[postmpbiggerz].transform.localScale -= luzes[postmpbiggerz].transform.localScale ;
		
		
		
		TGEnginesManager enginesManager = airplaneInstance.GetComponent<TGEnginesManager> ();
		if(enginesManager)
		{
			// Power is set to 1 and scheduled invokes are cancelled so the engines hold full
			// power.
			for(int i = 0 ; i < enginesManager.engines.Length ; i ++){
				
				enginesManager.engines[i].percentPower = 1;
				enginesManager.engines[i].percentPowerNext = 1;
				enginesManager.engines[i].CancelInvoke ();
			}
			TGAircraftFacade.throttle = 1f;
		}
		
		// Every light and volume light gets the main camera's transform, as the aircraft's own
		// CAMERAS object is destroyed just after.
		TGLight[] luzesarrray  = aircraft.GetComponentsInChildren<TGLight>();
		
		for(int i = 0 ; i < luzesarrray.Length;i++)
		{
			luzesarrray[i].cameraTransform = Camera.main.transform;
		}
		
		
		//CAMERAS CHANGES
		TGVolumeLight[] vlarray  = aircraft.GetComponentsInChildren<TGVolumeLight>();
		
		for(int i = 0 ; i < vlarray.Length;i++)
		{
			vlarray[i].cameraTransform = Camera.main.transform;
		}
		
		
		Transform cameras = aircraft.transform.Find("CAMERAS");
		Destroy(cameras.gameObject);
		
		TGDestroyAircraft destroyaircraft = aircraft.GetComponentInChildren<TGDestroyAircraft>();
		Destroy(destroyaircraft);
		
		ShadowManager shadow = airplaneInstance.GetComponentInChildren<ShadowManager>();
		shadow.shadowTrasform.localScale = Vector3.zero;
		shadow.enabled = false;
		
		TGCenterOfMass COG = aircraft.GetComponentInChildren<TGCenterOfMass>();
		COG.enabled = false;
		
		Destroy(aircraft.GetComponent<Rigidbody>());
        



    }
	
	/// <summary>
	/// Scales the aircraft so its size becomes a per-category target, e.g. a Fighter of size 35 is
	/// scaled by 70/35 = 2. The camera target is reused or created, placed at the aircraft (1 unit
	/// higher for WW2) and parented with its world position kept. The camera receives the pre-scale
	/// size.
	/// </summary>
	private void SetCameraView(TGAircraftInfo info, bool isTailWheel)
	{
		float currentSize = info.aircraftSize;
		float newSize = 60;

		Transform oldTarget = info.transform.Find ("target_camera");
		GameObject newTarget = oldTarget != null ? oldTarget.gameObject : new GameObject ("target_camera");
		newTarget.transform.position = info.transform.position;
		
		switch (info.aircraftType)
		{
		case TGAircraftBuilder.AircraftPadrao.Cessna:
			
			newSize = 45;			
			break;
			
		case TGAircraftBuilder.AircraftPadrao.Fighter:
			
			newSize = 70;			
			break;
			
		case TGAircraftBuilder.AircraftPadrao.Jato:
			
			newSize = 60;
			break;
			
		case TGAircraftBuilder.AircraftPadrao.WW2:
			
			newSize = 40;			
			newTarget.transform.position = info.transform.position + new Vector3 (0, 1, 0);
			break;
			
		default:
			break;
		}
		
		
		newTarget.transform.SetParent (info.transform,true);
		
		CameraAnimationController camAnim = FindObjectOfType<CameraAnimationController> ();
		camAnim.SetTarget (newTarget.transform, currentSize);
		
		
		
		
		
		info.transform.localScale = new Vector3 ((newSize / currentSize), (newSize / currentSize), (newSize / currentSize));
		if (isTailWheel) 
		{
			GameObject Model = info.transform.Find("Model").gameObject;
			// Tail-wheel models are pitched by −14° about x.
			Model.transform.Rotate(new Vector3(-14,0,0));

		}
	}

	private void EnableScrollCanvasGroups (bool enable)
	{
		foreach (CanvasGroup item in scrollCanvasGroup)
		{
			item.interactable = enable;
		}

	}
}
