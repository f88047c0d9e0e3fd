/*
 * Every 0.05 s, rotates the compass card to the aircraft's world yaw and shows "H" followed by the
 * truncated degrees.
 */
using UnityEngine;
using UnityEngine.UI;

public class CSACompass : TGAircraftDependency 
{
	public RectTransform compass;
	Vector3 newRotation;
	public UIBitmapFont txtCompass;
	public override void aircraftOnScene()
	{
		// Only z changes later, so x and y keep the card's starting rotation.
		newRotation = compass.localEulerAngles;
		InvokeRepeating("updateCompass", 0.05f, 0.05f);
	}

	void updateCompass()
	{
		var heading = TGAircraftFacade.aircraftTransform.eulerAngles.y;
		newRotation.z = heading;
		compass.localEulerAngles = newRotation;

		txtCompass.text = "H " + (int)heading;
	}
}
