/*
 * Shows the throttle twenty times a second from the facade's throttle value, either as a lever
 * rotated about local x or as a button slid along its up axis. An optional second transform shows
 * reverse thrust.
 */
using UnityEngine;
public class LEVERThrottle : TGAircraftDependency 
{
	public enum TypeOfMovement{LEVER,BUTTON}
	public TypeOfMovement typeOfMovement;
	public Transform reverseTransform;
	Vector3 initialConfiguration=Vector3.zero;
	Vector3 firstRotationReverse=Vector3.zero;
	Vector3 desloc=Vector3.zero;
	float maxLever=45;
	float sizeToSum=0.03f;
	public override void aircraftOnScene()
	{
	
	if(reverseTransform!=null){
	firstRotationReverse=reverseTransform.transform.localEulerAngles;
	}
	if(typeOfMovement==TypeOfMovement.LEVER)
	{
	initialConfiguration=transform.localEulerAngles;
	InvokeRepeating("updateLeverTrottle",0.05f,0.05f);

	}
	else{
	initialConfiguration=transform.localPosition;
	InvokeRepeating("updateButtonTrottle",0.05f,0.05f);
	}
	}
	void updateLeverTrottle()
	{
	if(TGAircraft.aircraft==null)
{
	return;
	}
		float throttle=TGAircraftFacade.throttle;
		desloc=initialConfiguration;
		// Negative throttle leaves the main lever at rest; e.g. throttle 0.5 tilts it 22.5
		// degrees.
		desloc.x-=maxLever*(throttle<=0?0 :throttle);
		transform.localEulerAngles=desloc;
		
		
		if(reverseTransform!=null){
		
		
		if(throttle<0){
		// Throttle -0.2 gives full reverse travel; e.g. -0.1 gives -0.5, which adds 22.5 degrees
		// to x because a negative is subtracted.
		float angleToBe=throttle/0.2f;
		desloc=firstRotationReverse;
		desloc.x-=maxLever*angleToBe;
		reverseTransform.localEulerAngles=desloc;
		}
		else{
		reverseTransform.localEulerAngles=firstRotationReverse;
		}
		}
	}
	void updateButtonTrottle()
	{
	if(TGAircraft.aircraft==null)
{
	return;
	}
		float throttle=TGAircraftFacade.throttle;
		desloc=initialConfiguration;
		// Offsets the stored position opposite transform.up by 0.03 units per unit of throttle.
		desloc+=-transform.up*throttle*sizeToSum;
		transform.localPosition=desloc;
		
	}
}
