/*
 * Tower view. On enable it narrows the game camera's field of view to 10 and puts itself 200 units
 * forward and 100 right of the aircraft, at 50 above altimeterCorrection. LateUpdate then keeps it
 * pointed at the aircraft, and disable puts back the saved field of view, parent and copy percent.
 */
using UnityEngine;

public class CameraTower : AircraftCamera {

	bool isEnableTower;
	float bkpFieldOfView;
	Transform oldParent;
	CameraCopyFromParent cameraCopy;
	TGGameCamera gameCamera;
	float bkpPercent;

	public override void init () {

		if(alreadyInited()){
			return;
		}

		TGSmoothLookAt smooth = GetComponent<TGSmoothLookAt>();
		if(smooth != null){
			// Removed so its damped rotation does not compete with the direct LookAt in
			// LateUpdate.
			Destroy(smooth);
		}

	}

	void LateUpdate(){
		if(isEnableTower){
			transform.LookAt(TGAircraft.aircraftTransform);
		}
	}

	public override void enable(){

		if(TGAircraft.aircraft == null)return;


		gameCamera = FindObjectOfType<TGGameCamera>();
		bkpFieldOfView = gameCamera.standartFieldOfView;
		// The previous value is kept in bkpFieldOfView so disable can restore it.
		gameCamera.standartFieldOfView = 10;

		
		float distance = 200;
		transform.position = TGAircraft.aircraftTransform.position;
		transform.position += Vector3.forward * distance;
		transform.position += Vector3.right * (distance/2);
		transform.position = new Vector3(transform.position.x,TGAircraft.altimeterCorrection+50,transform.position.z);
		isEnableTower = true;
		oldParent = transform.parent;


		if(cameraCopy == null){
			Camera[] allCameras = GetComponentsInChildren<Camera>();
			for(int i =0; i < allCameras.Length; i++){
				// Matched by name substring; if several children match, the last one wins.
				if(allCameras[i].name.IndexOf("Main Camera (3)") >= 0){
					cameraCopy = allCameras[i].GetComponent<CameraCopyFromParent>();
				}
			}
		}
		if(cameraCopy != null){
			bkpPercent = cameraCopy.percent;
			cameraCopy.percent = 1;
		}
	}

	public override void disable(){
		isEnableTower = false;

		// A zero backup means enable never saved a value, so nothing is restored.
		if(bkpFieldOfView != 0 && gameCamera != null){
			gameCamera.standartFieldOfView = bkpFieldOfView;
		}

		if(oldParent != null){
			transform.parent = oldParent;
		}

		if(bkpPercent != 0 && cameraCopy != null){
			cameraCopy.percent = bkpPercent;
		}
	}
	
}
