/*
 * Turns a light on when the aircraft's directional light intensity is 0.3 or less, checked once a
 * second after setting its range to 10.
 */
using UnityEngine;
public class NightLight : TGAircraftDependency 
{
	public Light light;
	public override void aircraftOnScene()
	{
	
	light.range=10;
	InvokeRepeating("updateLightState",0.3f,1);
	}
	void updateLightState()
	{
	if(TGAircraft.aircraft==null)
{
return;
}
	float airBrightness=TGAircraft.aircraft.directionalLight.intensity;
	if(airBrightness <=0.3f)
	{
	light.enabled=true;
	}
	else
	{
	light.enabled=false;
	}
	
	}
}
