/*
 * Rudder view whose init, enable and disable add no behaviour.
 */
using UnityEngine;

public class CameraRudder : AircraftCamera {

	public override void init () {
        if(alreadyInited()){
            return;
        }
	}

	public override void enable(){

	}

	public override void disable(){

	}

}
