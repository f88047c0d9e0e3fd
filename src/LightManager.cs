/*
 * Controls a flare: it scales the flare to 2 for aircraft sizes above 15 and turns it toward the
 * game camera every 0.2 s. When blinkTime is non-zero, it shows its child mesh objects for 0.1 s
 * once per blinkTime. With isFarol set, its child Light is moved up to this object's parent at
 * start.
 */
using UnityEngine;

public class LightManager : MonoBehaviour {

    public float blinkTime;
    public bool isBigFlare;

    private MeshRenderer[] quads;
    public float aircraftSize;
    public bool isFarol;
    Transform cameraTransform;
	// Use this for initialization
	void Start () {
        setFlareBig(aircraftSize);

        InvokeRepeating("lookAt", 0.2f, 0.2f);

        if (isFarol)
        {
            Light l = gameObject.GetComponentInChildren<Light>();
            l.gameObject.transform.parent = gameObject.transform.parent;
        }

        if (blinkTime != 0)
        {
            quads = gameObject.GetComponentsInChildren<MeshRenderer>();
            // A random first delay within blinkTime keeps several flares from flashing together.
            InvokeRepeating("blink", Random.Range(0f, blinkTime), blinkTime);
        }
	}
    private void blink()
    {
        for (int i = 0; i < quads.Length; i++)
        {
            quads[i].gameObject.SetActive(true);
        }
        Invoke("apagar", 0.1f);
    }
    private void apagar()
    {
        for (int i = 0; i < quads.Length; i++)
        {
            quads[i].gameObject.SetActive(false);
        }
    }

    private void lookAt()
    {
        // The camera is looked up until found, and the call that finds it only caches it without
        // turning anything.
        if (cameraTransform == null)
        {
            TGGameCamera g = FindObjectOfType<TGGameCamera>();
            if (g != null)
            {
                cameraTransform = g.gameObject.transform;
            }
        }
        else
        {
            // Faces along the camera's backward axis with the camera's down as up, keeping the
            // flare parallel to the view plane.
            transform.LookAt(transform.position  + (cameraTransform.rotation * Vector3.back), (cameraTransform.rotation * -Vector3.up));

        }
    }
    
    public void setFlareBig(float size)
    {
        aircraftSize = size;
        float s = 2;

        isBigFlare = size > 15 ? true : false;
        transform.localScale= new Vector3(isBigFlare?s:1,isBigFlare?s:1,isBigFlare?s:1);
    }
}
