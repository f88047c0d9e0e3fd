/*
 * On the first enable, while firstPosition is still zero, records the camera's world position and
 * lifts it 0.01 units up.
 */
using UnityEngine;

public class CameraGear : AircraftCamera {

	Vector3 firstPosition = Vector3.zero;

	public override void init () {
        if(alreadyInited()){
            return;
        }
	}

	public override void enable(){
		if(firstPosition == Vector3.zero){
			firstPosition = transform.position;
			transform.position += Vector3.up*0.01f;
		}
	}

	public override void disable(){

	}

}
