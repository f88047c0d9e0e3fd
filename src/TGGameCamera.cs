/*
 * Sets up the game camera. Start records the field of view, picks a far clip target from the
 * quality level and begins the far plane at 1000. Update then raises the far plane 100 per frame
 * and adds TOD_Fog one second after reaching the target. setCameraCabine switches the cabin
 * camera. In cabin mode the aircraft model is detached and parked at (0, 900, 0), and leaving it
 * reattaches the model under the aircraft with its local pose reset. While in cabin mode, Update
 * copies MouseLook's published rotation onto the cabin camera.
 */
using UnityEngine;

public class TGGameCamera : MonoBehaviour {

	public static bool isCameraCockpit =false;
	public static bool isCameraPassanger = false;
	public Camera gameCamera;
	Vector3[] shake;
	public Camera cameraCabine;
	bool isCameraCabine;
	float farThatHastoBe;
	TOD_Fog fog;
	public float standartFieldOfView = 40;
	bool shouldUpdateFarClipPlane = true;

	public void setCameraCabine(bool isCabine){
		cameraCabine.enabled = isCabine;
		isCameraCabine = isCabine;
		if(isCabine){
			TGAircraft.aircraft.aircraftCreator.model.transform.parent = null;
			TGAircraft.aircraft.aircraftCreator.model.transform.position = new Vector3(0,900,0);
			// Paired with returnToPositions in the other branch, which runs when the model is
			// reattached.
			TGAircraft.aircraft.mainWheels.savePositions();
		}else{
			TGAircraft.aircraft.aircraftCreator.model.transform.parent = TGAircraft.aircraft.transform;
			TGAircraft.aircraft.aircraftCreator.model.transform.localPosition = Vector3.zero;
			TGAircraft.aircraft.aircraftCreator.model.transform.localEulerAngles = Vector3.zero;
			TGAircraft.aircraft.aircraftCreator.model.transform.localScale = new Vector3(1,1,1);
			TGAircraft.aircraft.mainWheels.returnToPositions();
		}
	}

	void AddFog(){
		if(fog == null){
			fog =gameObject.AddComponent<TOD_Fog>();
			fog.UpdateComponents();
		}
	}

	void Update(){
		if(isCameraCabine){
			cameraCabine.transform.localEulerAngles = MouseLook.eulerLocalRotation;
		}

		if(shouldUpdateFarClipPlane && gameCamera != null){
			float farAtual = gameCamera.farClipPlane;
			float farMax = 100;
			// With target 8000 the far plane goes 1000, 1100 … 7900, then snaps to 8000 because
			// 100 is under 200, and the ramp stops.
			farAtual = Mathf.Abs(farAtual-farThatHastoBe) < (2*farMax)?farThatHastoBe:farAtual + farMax;
			gameCamera.farClipPlane = farAtual;
			if(farAtual>= farThatHastoBe){
				shouldUpdateFarClipPlane = false;
				Invoke("AddFog",1);
			}
		}

	}

    void Awake()
    {
        Destroy(GetComponent<TOD_Camera>());
    }

	// Use this for initialization
	void Start () {
		// Replaces the default of 40 with the camera's actual field of view.
		standartFieldOfView = gameCamera.fieldOfView;
		shouldUpdateFarClipPlane = true;
		shake = new Vector3[9];
		shake[0] = new Vector3(-1,-1,0);
		shake[1] = new Vector3(0,-1,0);
		shake[2] = new Vector3(1,-1,0);
		shake[3] = new Vector3(-1,0,0);
		shake[4] = new Vector3(0,0,0);
		shake[5] = new Vector3(1,0,0);
		shake[6] = new Vector3(-1,1,0);
		shake[7] = new Vector3(0,1,0);
		shake[8] = new Vector3(1,1,0);
		// Quality levels 0 to 5 map to 7000..9500 in steps of 500; higher levels get 10000.
		switch(QualitySettings.GetQualityLevel()){
		case 0:
			farThatHastoBe = 7000;
			break;
		case 1:
			farThatHastoBe = 7500;
			break;
		case 2:
			farThatHastoBe = 8000;
			break;
		case 3:
			farThatHastoBe = 8500;
			break;
		case 4:
			farThatHastoBe = 9000;
			break;
		case 5:
			farThatHastoBe = 9500;
			break;
		default:
			farThatHastoBe = 10000;
			break;
		}
		this.gameCamera.farClipPlane = 1000;
	}
	
	void OnEnable() {
        // OnEnable runs before Start, so Start can already read gameCamera.
        gameCamera = this.GetComponent<Camera>();
    }
}
