/*
 * Sets up and drives an aircraft's ground shadow using the camera on this object. One second after
 * start, init places the camera 55 units above a point along the fuselage, looking straight down,
 * with an orthographic size fitted to the aircraft. Update then steps through a frame sequence
 * that renders with the shadow mask for a few frames while two aircraft objects are hidden, then
 * re-attaches the camera and enlarges the shadow. Ground height is raycast each frame afterwards,
 * and updateShadowPosition uses it to place the shadow.
 */
using UnityEngine;
using System.Collections;

public class ShadowManager : MonoBehaviour {

    /// <summary>
    /// Shared by all instances; it starts at -9999 and keeps its last value when a ray misses.
    /// </summary>
    public static float altitudeShadow = -9999;

    private Vector3 desloc;
    private Camera mycamera;
    public Transform shadowTrasform;
    public LayerMask mascara;
    private float size;
    private bool Started = false;
    private int ctd;
    private bool updatePosition;

    public static float maxAltitudeForRaycast = 500; //que altitude máxima pode ser testada as colisoes para gerar a sombra no chao
    private RaycastHit hit;
    public LayerMask collisionLayers;

	// Use this for initialization
	void Start () {
        StartCoroutine(LateStart());
	}
    IEnumerator LateStart()
    {
        
        yield return new WaitForSeconds(1f);
        // init runs after a one-second wait and the end of that frame.
        yield return new WaitForEndOfFrame();
	    init();
    }
	void init () {
        
        mycamera = transform.GetComponent<Camera>();

        mycamera.transform.localEulerAngles = new Vector3(90, 0, 0);

        // A temporary pivot under this object's parent, with zero world rotation, at
        // aircraftBack's z plus half the aircraft size; the camera is set 55 units above it before
        // the pivot is destroyed.
        GameObject pivot = new GameObject("pivotShadow");
        pivot.transform.parent = transform.parent;
	    pivot.transform.localPosition = new Vector3(0, 0,TGAircraft.aircraft.aircraftCreator.aircraftBack.localPosition.z + TGAircraft.aircraft.aircraftInfo.aircraftSize/2f);
        pivot.transform.eulerAngles = Vector3.zero;

        mycamera.transform.parent = pivot.transform;
        mycamera.transform.localPosition = new Vector3(0,55,0);
        // Reparenting keeps the world position, so the camera stays above that point.
        mycamera.transform.parent = pivot.transform.parent;
        Destroy(pivot);

        // A zero mask renders nothing until Update applies mascara.
        mycamera.cullingMask = 0;
        
        //ajeitando tamanho do frustum (area de captura de pixels para a sombra)
        size = TGAircraft.aircraft.aircraftInfo.aircraftSizeWings > TGAircraft.aircraft.aircraftInfo.aircraftSize ? TGAircraft.aircraft.aircraftInfo.aircraftSizeWings : TGAircraft.aircraft.aircraftInfo.aircraftSize;
        // Fits the view to the larger of aircraftSizeWings and aircraftSize, e.g. 20 and 15 give
        // 12.
        mycamera.orthographicSize = size * 0.6f;
        
        desloc = Vector3.zero;
        // For one aircraft type, the aircraft's local x angle is set to -6.5 when its name
        // contains a certain substring and to -12 otherwise.
        if (TGAircraft.aircraft.aircraftInfo.aircraftType == TGAircraftBuilder.AircraftPadrao.WW2)
        {
            Vector3 v = TGAircraft.aircraftTransform.localEulerAngles;
            if(TGAircraft.aircraft.gameObject.name.IndexOf("corsair") >= 0)
            {
                v.x =- 6.5f;
            }else
            {
                v.x = -12;
            }
            TGAircraft.aircraftTransform.localEulerAngles = v;
        }
        Started = true;
	}
	
	// Update is called once per frame
	void Update () {
        if (!Started)
            return;
        ctd++;
        // This is checked before ctd > 6, so the ground raycast first runs on frame 8.
        if (ctd == 7)
        {
            updatePosition = true;
        }
        else if (ctd == 1)
        {
            // Detaching leaves the camera at its current world pose.
            mycamera.cullingMask = (int)mascara;
            TGAircraft.aircraft.aircraftCreator.opacity.SetActive(false);
            TGAircraft.aircraft.aircraftCreator.particleShuriken.SetActive(false);
            mycamera.transform.parent = null;
        }
        else if (ctd == 3)
        {
            // The camera renders on frames 3, 4 and 5 and is disabled again on frame 6.
            mycamera.enabled = true;
        }
        else if (ctd == 6)
        {
            
            mycamera.enabled = false;
            mycamera.transform.parent = TGAircraft.aircraftTransform;
            TGAircraft.aircraft.aircraftCreator.opacity.SetActive(true);
            TGAircraft.aircraft.aircraftCreator.particleShuriken.SetActive(true);
            // A shadow scale of 10, for example, becomes 11.
            float k = shadowTrasform.localScale.x * 1.1f;
            Vector3 ss = new Vector3(k, k, k);
            shadowTrasform.GetChild(0).localPosition = Vector3.zero;
            shadowTrasform.localScale = ss;
        }
        else if (ctd > 6)
        {
            updateShadowAltitude();
        }
        
	}


    private void updateShadowAltitude()  //update da posição da sombra no chao (sempre inclinado)
    {
        if(TGAircraft.aircraft == null){
            return;
        }
        Vector3 pos = TGAircraft.aircraftTransform.position;
        // The ray starts 2 units above the aircraft and runs along its local down up to
        // maxAltitudeForRaycast, so a banked aircraft casts it at an angle.
        pos.y += 2;
        Vector3 dir = TGAircraft.aircraftTransform.TransformDirection(Vector3.down);
        
        if (Physics.Raycast(pos, dir, out hit, maxAltitudeForRaycast, (int)collisionLayers))
        {
            altitudeShadow = hit.point.y;
        }
        
    }
    public void updateShadowPosition()  //movimentação e inclinação da sombra
    {
        // Does nothing until frame 7 of the Update sequence.
        if (!updatePosition)
            return;
        // Only yaw follows the aircraft, and the shadow is held level on x and z.
        desloc = shadowTrasform.eulerAngles;
        desloc.x = 0;
        desloc.y = TGAircraft.aircraftTransform.eulerAngles.y;
        desloc.z = 0;
        shadowTrasform.eulerAngles = desloc;

        // Height comes from the last ground hit, so before any hit the shadow sits at -9999.
        desloc = shadowTrasform.position;
        desloc.x = TGAircraft.aircraftTransform.position.x;
        desloc.y = altitudeShadow;
        desloc.z = TGAircraft.aircraftTransform.position.z;
        shadowTrasform.position = desloc;
        
    }
    /// <summary>
    /// Both toggles act on this object's MeshRenderer, not on shadowTrasform.
    /// </summary>
    public void desactivateShadow()
    {
        GetComponent<MeshRenderer>().enabled = false;
    }
    public void ActivateShadow()
    {
        GetComponent<MeshRenderer>().enabled = true;
    }
}
