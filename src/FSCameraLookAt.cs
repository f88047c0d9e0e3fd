using UnityEngine;

public class FSCameraLookAt : MonoBehaviour {

    private float dist;
    // Use this for initialization

    void Start () {
        TGAircraft.aircraft.cameraManager.mainCamera.fieldOfView /= 1.5f;
    }
	
	// Update is called once per frame
	void Update () {

        dist = Vector3.Distance(TGAircraft.aircraftTransform.position, transform.position);

        transform.LookAt(TGAircraft.aircraftTransform);

        if(dist>150)
        transform.Translate(0, 0, 1+dist/25 * Time.deltaTime,Space.Self);



    }

}
