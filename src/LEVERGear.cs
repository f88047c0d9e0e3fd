/*
 * Swings the gear lever up to 90 degrees about local x as the aircraft's gear-down flag changes,
 * easing 0.1 per tick.
 */
using UnityEngine;
public class LEVERGear : TGAircraftDependency 
{
	Vector3 initialConfiguration;
	Vector3 desloc;
	float movementHTB=0;
	float movement=0;
	float maxLever=90;
	float speed=0.1f;
	public override void aircraftOnScene()
	{
	
	
	initialConfiguration=transform.localEulerAngles;
	InvokeRepeating("updateLeverGear",0.1f,0.1f);
	}
	void updateLeverGear()
	{
	if(TGAircraft.aircraft==null)
{
	return;
	}
		
	
		// Gear down targets 1, full travel, reached in about one second at ten ticks a second.
		movementHTB= TGAircraft.aircraft.gearDown?1:0;
		movement+=movement<movementHTB?speed :-speed;
		movement=Mathf.Abs(movement-movementHTB)< speed*2?movementHTB :movement; 
		desloc=initialConfiguration;
		desloc.x-=maxLever*movement;
		transform.localEulerAngles=desloc;
	}
}
