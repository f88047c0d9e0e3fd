/*
 * On each physics step, positive aileron input goes to the right extra elevator deflection and the
 * magnitude of negative input to the left one, so rolling also moves one elevator.
 */
using UnityEngine;

public class TGElevatorWithAileron : MonoBehaviour {

	void FixedUpdate ()
	{
		if( TGAircraft.aircraft.airplaneController.axisAileron != 0f )
		{
			if( TGAircraft.aircraft.airplaneController.axisAileron > 0.0f )
			{
				TGAircraft.aircraft.airplaneController.elevatorRightPlusDeflection = TGAircraft.aircraft.airplaneController.axisAileron;
			}
			else
			{
				TGAircraft.aircraft.airplaneController.elevatorLeftPlusDeflection = -TGAircraft.aircraft.airplaneController.axisAileron;
			}
		}
	}
}
