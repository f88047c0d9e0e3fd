/*
 * Eases the spoiler lever toward 25 degrees about local x while the aircraft's spoilers are on,
 * and back when they are off.
 */
using UnityEngine;
public class LEVERSpeedBreak : TGAircraftDependency 
{
	Vector3 initialConfiguration;
	Vector3 desloc;
	float movementHTB=0;
	float movement=0;
	float maxLever=25;
	float speed=0.05f;
	public override void aircraftOnScene()
	{
	
	
	initialConfiguration=transform.localEulerAngles;
	InvokeRepeating("updateLeverSpoiler",0.1f,0.1f);
	}
	void updateLeverSpoiler()
	{
	if(TGAircraft.aircraft==null)
{
	return;
	}
		
	
		movementHTB= TGAircraft.aircraft.spoilersOn?1:0;
		// Moves 0.05 per 0.1 s tick and snaps within 0.1, so a full swing takes about two seconds.
		movement+=movement<movementHTB?speed :-speed;
		movement=Mathf.Abs(movement-movementHTB)< speed*2?movementHTB :movement; 
		desloc=initialConfiguration;
		desloc.x+=maxLever*movement;
		transform.localEulerAngles=desloc;
	}
}
