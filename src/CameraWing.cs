/*
 * Wing view that raises the static isCameraPassanger flag while active and clears it on disable.
 */
using UnityEngine;

public class CameraWing : AircraftCamera {

	public override void init () {

        if(alreadyInited()){
            return;
        }
	}

	public override void enable(){
		TGGameCamera.isCameraPassanger = true;
	}

	public override void disable(){
		TGGameCamera.isCameraPassanger = false;
	}

}
