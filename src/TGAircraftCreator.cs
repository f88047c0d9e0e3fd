/*
 * Collects and wires the parts of an aircraft. The addTo methods store each part GameObject in a
 * private ArrayList and rebuild a matching public array after every add. install passes audio
 * sources to the turbine, flap, gear and reverse managers, adds a TGAutoPilot, and instantiates a
 * shadow prefab under the aircraft. It works both in play mode and in the editor, choosing Destroy
 * or DestroyImmediate, and instance or shared materials, according to Application.isPlaying.
 */
using UnityEngine;
using System.Collections;


public class TGAircraftCreator : MonoBehaviour
{
	public string Sound_stage1;
	public string Sound_stage2;
	public string Sound_engineOff;
	public string Sound_starter;

	public string Sound_flap_start;
	public string Sound_flap_loop;
	public string Sound_flap_end;

	public GameObject soundStage1;
	public GameObject soundStage2;

	public float eixoDistancia;

	public float eixoAsas;
	private ArrayList lstEngines = null;
	private ArrayList lstLights = null;
	private ArrayList lstTurbines = null;
	private ArrayList lstRotatingWheels = null;
	private ArrayList lstCromo = null;
	private ArrayList lstWindow = null;
	private ArrayList lstMeshsAvioes = null;

	/// <summary>
	/// Public arrays mirroring the private lists; Unity serializes these, but not the lists.
	/// </summary>
	public GameObject[] lstLightsVetor;
	public GameObject[] lstTurbinesVetor;
	public GameObject[] lstRotatingWheelsVetor;
	public GameObject[] lstCromoVetor;
	public GameObject[] lstWindowVetor;
	public GameObject[] lstMeshsAvioesVetor;
	public float dist;

	public GameObject soundRoll;
	public GameObject soundStall;
	public GameObject soundWindSounds;
	public GameObject soundPeopleScreaming;

	public GameObject soundPeopleTalking;
	public GameObject soundExplosion;
	public GameObject soundSeatBelt;

	public GameObject soundGear;
	public GameObject soundDing;
	public GameObject soundReverse;
	public GameObject soundFlapStart;
	public GameObject soundFlapLoop;
	public GameObject soundFlapEnd;

	public GameObject soundAltitude10;
	public GameObject soundAltitude20;
	public GameObject soundAltitude30;
	public GameObject soundAltitude40;
	public GameObject soundAltitude50;
	public GameObject soundAltitude100;
	public GameObject soundAltitude200;
	public GameObject soundAltitude300;
	public GameObject soundAltitude400;
	public GameObject soundAltitude500;
	public GameObject soundAltitude1000;
	private GameObject lightAircraft;
	public GameObject objTipOfAircraft;
	public GameObject objEndOfAircraft;
	public GameObject shadow;
	public GameObject airplane;
	public GameObject opacity;
	public GameObject cabine;
	public GameObject cabineOpacity;
	public GameObject cabineLow;

	public AudioClip engineOFf;
	public AudioClip starter;

	public GameObject particleShuriken;

	//window breaking
	public Transform pivotWindowLeft;
	public Transform pivotWindowRight;
	public Transform pilot;
	public Transform aircraftBack;
	public Transform model;
	public GameObject heliceCockpit;

	public GameObject nightLight;


	/// <summary>
	/// sounds must succeed first, so lstTurbinesVetor and the sound objects must already be
	/// assigned; otherwise install stops before the autopilot and shadow are added.
	/// </summary>
	public void install (GameObject prefabAircraftShadow)
	{
		sounds ();
		gameObject.AddComponent<TGAutoPilot> ();
		createShadow (prefabAircraftShadow);
	}

	public void createShadow (GameObject prefabAircraftShadow)
	{
		GameObject shadowAircraft = Instantiate (prefabAircraftShadow);
		shadowAircraft.transform.parent = gameObject.transform;
		shadowAircraft.transform.localEulerAngles = new Vector3 (0, 0, 0);
		shadowAircraft.transform.localPosition = new Vector3 (0, 0, 0);
		// The prefab must contain a ShadowManager, and the shadow field must be set, or this
		// assignment fails.
		ShadowManager shadowManager = shadowAircraft.GetComponentInChildren<ShadowManager> ();        
		shadowManager.shadowTrasform = shadow.transform;

		// Uses the first TGAircraft found in the scene and removes RotatingWheels from its direct
		// children only; edit mode needs DestroyImmediate because Destroy is for play mode.
		GameObject aircraft = (FindObjectOfType (typeof(TGAircraft)) as TGAircraft).gameObject;
		int childs = aircraft.transform.childCount;
		for (int i = 0; i < childs; i++) {
			GameObject child = aircraft.transform.GetChild (i).gameObject;
			RotatingWheels rw = child.GetComponent<RotatingWheels> ();
			if (rw != null) {
				if (Application.isPlaying) {
					Destroy (rw);
				} else {
					DestroyImmediate (rw);
				}
			}				
		}
	}

	public void addToMeshAvioes (GameObject obj)
	{
		if (lstMeshsAvioes == null) {
			lstMeshsAvioes = new ArrayList ();
		}
		lstMeshsAvioes.Add (obj);
		// The array is rebuilt from the list's contents alone on every add, so a list that starts
		// out null begins a fresh array from this object.
		lstMeshsAvioesVetor = new GameObject[lstMeshsAvioes.Count];
		for (int i = 0; i < lstMeshsAvioesVetor.Length; i++) {
			lstMeshsAvioesVetor [i] = (GameObject)lstMeshsAvioes [i];
		}
	}

	public void addToTurbines (GameObject obj)
	{
		if (lstTurbines == null) {
			lstTurbines = new ArrayList ();
		}
		lstTurbines.Add (obj);
		lstTurbinesVetor = new GameObject[lstTurbines.Count];
		for (int i = 0; i < lstTurbinesVetor.Length; i++) {
			lstTurbinesVetor [i] = (GameObject)lstTurbines [i];
		}
	}

	public void addToLights (GameObject obj)
	{
		if (lstLights == null) {
			lstLights = new ArrayList ();
		}
		lstLights.Add (obj);
		lstLightsVetor = new GameObject[lstLights.Count];
		for (int i = 0; i < lstLightsVetor.Length; i++) {
			lstLightsVetor [i] = (GameObject)lstLights [i];
		}
	}

	public void addToRotatingWheels (GameObject obj)
	{
		if (lstRotatingWheels == null) {
			lstRotatingWheels = new ArrayList ();
		}
		lstRotatingWheels.Add (obj);
		lstRotatingWheelsVetor = new GameObject[lstRotatingWheels.Count];
		for (int i = 0; i < lstRotatingWheelsVetor.Length; i++) {
			lstRotatingWheelsVetor [i] = (GameObject)lstRotatingWheels [i];
		}
	}

	public void addToCromo (GameObject obj)
	{
		if (lstCromo == null) {
			lstCromo = new ArrayList ();
		}
		lstCromo.Add (obj);
		lstCromoVetor = new GameObject[lstCromo.Count];
		for (int i = 0; i < lstCromoVetor.Length; i++) {
			lstCromoVetor [i] = (GameObject)lstCromo [i];
		}
	}

	public void addToWindow (GameObject obj)
	{
		if (lstWindow == null) {
			lstWindow = new ArrayList ();
		}
		lstWindow.Add (obj);
		lstWindowVetor = new GameObject[lstWindow.Count];
		for (int i = 0; i < lstWindowVetor.Length; i++) {
			lstWindowVetor [i] = (GameObject)lstWindow [i];
		}
	}



	/// <summary>
	/// Play mode assigns instance materials, while the editor assigns shared ones so that no
	/// material copies are created. The material array is first cut to one slot, so only mat
	/// remains. A missing MeshRenderer is assumed to mean a SkinnedMeshRenderer is present.
	/// </summary>
	private void setMaterialTo (GameObject obj, Material mat)
	{
		MeshRenderer meshRenderer = obj.GetComponent<MeshRenderer> ();
		if (meshRenderer == null) {
			SkinnedMeshRenderer skinnedMesh = obj.GetComponent<SkinnedMeshRenderer> ();
			if (Application.isPlaying) {
				skinnedMesh.materials = new Material[1];
				skinnedMesh.material = mat;
			} else {
				skinnedMesh.sharedMaterials = new Material[1];
				skinnedMesh.sharedMaterial = mat;
			}

		} else {
			if (Application.isPlaying) {
				meshRenderer.materials = new Material[1];
				meshRenderer.material = mat;
			} else {
				meshRenderer.sharedMaterials = new Material[1];
				meshRenderer.sharedMaterial = mat;
			}
		}
	}

	/// <summary>
	/// Uses DestroyImmediate even in play mode, so the components are gone before the call returns.
	/// </summary>
	public void removeMeshRenderAndFilter (GameObject obj)
	{
		MeshFilter meshFilter = obj.GetComponent<MeshFilter> ();
		MeshRenderer meshRenderer = obj.GetComponent<MeshRenderer> ();
		if (meshFilter != null) {
			DestroyImmediate (meshFilter);
		}
		if (meshRenderer != null) {
			DestroyImmediate (meshRenderer);
		}
	}

	private void createTrail (Transform trailParent, string trailName, Material matTrail)
	{
	}

	//Sons
	public void sounds ()
	{
		// Each turbine object needs a TGTurbineManager; createSounds runs before the turning-off
		// and starter sources receive their clips.
		for (int i = 0; i < lstTurbinesVetor.Length; i++) {
			GameObject turbines = lstTurbinesVetor [i];
			TGTurbineManager turbineManager = turbines.GetComponent<TGTurbineManager> ();
			turbineManager.createSounds ();
			turbineManager.getTurningOff ().clip = engineOFf;
			turbineManager.getStarter ().clip = starter;
		}

		// FlapManager, GearManager and ReverseManager must sit on this same GameObject.
		FlapManager flapManager = GetComponent<FlapManager> ();
		flapManager.flapSoundStart = soundFlapStart.GetComponent<AudioSource> ();
		flapManager.flapSoundLoop = soundFlapLoop.GetComponent<AudioSource> ();
		flapManager.flapSoundEnd = soundFlapEnd.GetComponent<AudioSource> ();

		GearManager gearManager = GetComponent<GearManager> ();
		gearManager.gearSound = soundGear.GetComponent<AudioSource> ();
		gearManager.gearSoundEnd = soundDing.GetComponent<AudioSource> ();

		ReverseManager reverseManager = GetComponent<ReverseManager> ();
		reverseManager.reverseSound = soundReverse.GetComponent<AudioSource> ();
	}

	/// <summary>
	/// Parenting to baseObj and zeroing the local values places toMove at baseObj's pose.
	/// Reparenting to this transform then aligns its rotation with this aircraft. Restoring the
	/// original parent keeps that world pose.
	/// </summary>
	private void setToSamePosition (GameObject toMove, GameObject baseObj)
	{
		Transform parent = toMove.transform.parent;
		toMove.transform.parent = baseObj.transform;
		toMove.transform.localPosition = Vector3.zero;
		toMove.transform.localEulerAngles = Vector3.zero;
		toMove.transform.parent = this.transform;
		toMove.transform.localEulerAngles = Vector3.zero;
		toMove.transform.parent = parent;
	}

	/// <summary>
	/// Renames the object in place as well as returning the name; for example, "[Wing]" becomes
	/// "Wing".
	/// </summary>
	private string removeChavesFromName (GameObject obj)
	{
		obj.name = obj.name.Replace ("[", string.Empty);
		obj.name = obj.name.Replace ("]", string.Empty);
		return obj.name;
	}
}
