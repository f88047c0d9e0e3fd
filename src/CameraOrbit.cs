/*
 * Gets its TGMouseOrbit lazily in enable or cameraPosition. Because starting begins true, Update
 * drifts, slides and re-aims the camera at the orbit target every frame until finishCamera
 * re-enables and recenters the orbit; cameraPosition schedules finishCamera after 0.1 s.
 */
using UnityEngine;

public class CameraOrbit : AircraftCamera {

	TGMouseOrbit mouseOrbit;
	bool starting = true;
	Canvas canvas;
	float translateY;
	
	public override void init () {
        if(alreadyInited()){
            return;
        }
	}

	void cameraPosition(){
		if(mouseOrbit == null)mouseOrbit = GetComponent<TGMouseOrbit>();
		mouseOrbit.enabled = false;
		starting = true;
		this.transform.localPosition += Vector3.up * 3;
		this.transform.localPosition += Vector3.forward*mouseOrbit.distance;
		// Shifts left by a sixth of the orbit distance: distance 15 gives 2.5.
		this.transform.localPosition += Vector3.right* (-mouseOrbit.distance / 6);
		translateY = 0.005f;
		this.transform.LookAt(mouseOrbit.target);
		Invoke("finishCamera",0.1f);
		Invoke("setFade",0.09f);
	}

	void finishCamera(){
		mouseOrbit.enabled = true;
		mouseOrbit.centerView();
		starting = false;
	}

	void Update(){

		// Update does nothing until enable or cameraPosition has fetched mouseOrbit.
		if(mouseOrbit == null)return;

		if(starting){
			transform.RotateAround(transform.position, new Vector3(0.0f, 1.0f, 0.0f), Time.deltaTime/2);
			transform.Translate(translateY,translateY,0);
			transform.LookAt(mouseOrbit.target);
		}

	}
	
	public override void enable(){
		if(mouseOrbit == null)mouseOrbit = GetComponent<TGMouseOrbit>();
	}
	
	public override void disable(){
	
	}
	
}
