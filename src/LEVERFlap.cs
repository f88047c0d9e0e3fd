/*
 * Rotates the flap lever about local x, up to 40 degrees, toward the aircraft's requested flap
 * index, ten times a second once the aircraft is on scene.
 */
using UnityEngine;
public class LEVERFlap : TGAircraftDependency 
{
	public enum TypeOfMovement{LEVER,VERTICAL}
	public TypeOfMovement typeOfMovement;
	Vector3 initialConfiguration;
	Vector3 desloc;
	float movement=0;
	float maxLever=40;
	float speed=0.05f;
	public override void aircraftOnScene()
	{
	
	if(typeOfMovement==TypeOfMovement.LEVER){
	initialConfiguration=transform.localEulerAngles;
	InvokeRepeating("updateLeverFlap",0.1f,0.1f);
	}
	else{
	initialConfiguration=transform.position;
	InvokeRepeating("updateVerticalFlap",0.1f,0.1f);
	}
	}
	void updateLeverFlap()
	{
	if(TGAircraft.aircraft==null)
{
	return;
	}
		
			float flapToBe = TGAircraft.aircraft.flapManager.flapToBe;
		float flapMax=(TGAircraft.aircraft.flapManager.flaps.Length-1);
		// E.g. flap 2 of indices 0..4 gives 0.5, so 20 degrees.
		float movementHTB=flapToBe/flapMax;
		movement+=movement<movementHTB?speed :-speed;
		// Steps 0.05 per tick and snaps to the target once within 0.1 of it.
		movement=Mathf.Abs(movement-movementHTB)< speed*2?movementHTB :movement; 
		desloc=initialConfiguration;
		desloc.x+=maxLever*movement;
		transform.localEulerAngles=desloc;
	}
	void updateVerticalFlap()
	{
	
		Debug.LogError("Vertical flap ainda nao foi implementado");
	}
}
