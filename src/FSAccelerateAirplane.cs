/*
 * Each frame adds 5 units of forward velocity to the aircraft body until its squared speed reaches
 * a mass-dependent cap, then the component destroys itself.
 */
using UnityEngine;

public class FSAccelerateAirplane : MonoBehaviour 
{
	bool AccelerateAirplane = true;

	void AirplaneAccelerate()
	{
		float MaxSpeed = TGAircraft.aircraft.myBody.mass < 50000f? 5000f : 12500f;
		if (TGAircraft.aircraft.myBody.velocity.sqrMagnitude < MaxSpeed)
			TGAircraft.aircraft.myBody.velocity += TGAircraft.aircraftTransform.forward * 5;
		else
			AccelerateAirplane = false;
	}

	void Update()
	{
		if (AccelerateAirplane)
			AirplaneAccelerate();
		else
			Destroy (this);
	}
}
