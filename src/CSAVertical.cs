/*
 * Every 0.05 s, clamps vertical speed to ±40 and shows it scaled by 80. For example, 1 shows 80
 * and 40 shows 3200. Values whose size is under 3 show as 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class CSAVertical : TGAircraftDependency 
{
	UIBitmapFont txtVerticalSpeed;

	public override void aircraftOnScene()
	{
		txtVerticalSpeed = GetComponent<UIBitmapFont> ();

		InvokeRepeating("updateNeedle", 0.05f, 0.05f);
	}

	void updateNeedle () 
	{
		var val = TGAircraftFacade.verticalSpeed;
		float use = 40;
		float angleMax = 160;

		val = val < -use ? -use : val > use ? use : val;

		float angle = val / use * angleMax;
		int vel = (int)(((angle * 2) / 100) * 1000);

		vel = Mathf.Abs(vel) < 3 ? 0 : vel;
		txtVerticalSpeed.text = vel + " VS";
	}
}
