using UnityEngine;

public class CameraGear : AircraftCamera {

	UnityEngine.Vector3 firstPosition = UnityEngine.Vector3.zero;

	public override void init () {
        if(alreadyInited()){
            return;
        }
	}

	public override void enable(){
		if(firstPosition == UnityEngine.Vector3.zero){
			firstPosition = transform.position;
			transform.position += UnityEngine.Vector3.up*0.01f;
		}
	}

	public override void disable(){

	}

}
