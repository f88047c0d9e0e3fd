/*
 * Every 0.2 s, counter-rotates the bank image by the aircraft's world roll and shifts a square
 * sideways by half the signed roll.
 */
using UnityEngine;

public class HUDBankIndicator : TGAircraftDependency 
{
	Vector3 desloc;
	public RectTransform bankImage;
	public RectTransform bankSquare;
	Vector2 squarePosition;

	public override void aircraftOnScene()
	{
		InvokeRepeating("updateBank", 0.2f, 0.2f);
	}

	void updateBank()
	{
		float bank = TGAircraftFacade.aircraftTransform.eulerAngles.z;
		desloc = bankImage.localEulerAngles;
		desloc.z = -bank;
		bankImage.localEulerAngles = desloc;

		// Maps 181..360 to -179..0. For example, 350 becomes -10 and moves the square to x = -5.
		bank = bank <= 360 && bank > 180 ? bank - 360 : bank;
		squarePosition = bankSquare.anchoredPosition;
		squarePosition.x = bank / 2;
		bankSquare.anchoredPosition = squarePosition;
	}
}
