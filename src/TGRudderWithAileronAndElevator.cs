/*
 * On each physics step, mixes aileron and elevator input at 30 percent each into the two extra
 * rudder deflections; e.g. aileron 1 and elevator 0.5 give 0.45 left and 0.15 right.
 */
using UnityEngine;

public class TGRudderWithAileronAndElevator : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
	}
	
	void FixedUpdate () 
	{
		TGAircraft.aircraft.airplaneController.rudderLeftPlusDeflection  = TGAircraft.aircraft.airplaneController.axisAileron*0.3f + TGAircraft.aircraft.airplaneController.axisElevator*0.3f;
		TGAircraft.aircraft.airplaneController.rudderRightPlusDeflection = TGAircraft.aircraft.airplaneController.axisAileron*0.3f + -TGAircraft.aircraft.airplaneController.axisElevator*0.3f;
	}
}
