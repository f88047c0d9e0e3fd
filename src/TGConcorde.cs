/*
 * At start, scales the aircraft size and the mouse-orbit distance by 1.4. On each physics step,
 * positive aileron input is copied to the right extra elevator deflection and the magnitude of
 * negative input to the left one.
 */
using UnityEngine;

public class TGConcorde : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		var aircraftInfo = GetComponent<TGAircraftInfo>();
		
		aircraftInfo.aircraftSize *= 1.4f;
		
		var moc = FindObjectOfType<TGMouseOrbit>();
		if( moc )
		{
			moc.distance *= 1.4f;
		}
	}
	
	void FixedUpdate () 
	{
	  // With zero input neither deflection is written.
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
