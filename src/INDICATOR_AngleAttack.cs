/*
 * Every 0.1 s, takes the angle between the nose and the velocity as angle of attack, caps it at 16
 * and eases the shown value toward it by 0.1 per tick. It then maps that value to a needle
 * rotation and one-decimal text.
 */
using UnityEngine;

public class INDICATOR_AngleAttack : TGAircraftDependency
{
	public RectTransform imgNeedle;

	Rigidbody myBody;
	Vector3 startRotation;
	Vector3 newRotation;
	public UIBitmapFont txtVerticalSpeed;

	float angleAttack;
	float angleAttackHasToBeOld;

	public override void aircraftOnScene()
	{
		myBody = TGAircraftFacade.aircraftRigidBody;
		startRotation = imgNeedle.localEulerAngles;

		InvokeRepeating ("updateNeedle", 0.1f, 0.1f);
	}

	void updateNeedle()
	{
		// Near zero speed the velocity direction is meaningless, so the reading is 0.
		float newAngleAttack = myBody.velocity.sqrMagnitude <= 1 ? 0 : Vector3.Angle (TGAircraftFacade.aircraftTransform.forward, myBody.velocity);

		// Changes of 0.1 or less from the previous target are ignored, which damps jitter.
		newAngleAttack = Mathf.Abs (newAngleAttack - angleAttackHasToBeOld) <= 0.1f ? angleAttackHasToBeOld : newAngleAttack;

		newAngleAttack = newAngleAttack >= 16 ? 16 : newAngleAttack;

		angleAttack += angleAttack < newAngleAttack ? 0.1f : -0.1f;
		angleAttack = Mathf.Abs (angleAttack - newAngleAttack) <= 0.15f ? newAngleAttack : angleAttack;

		//transformar esse valor num angulo proporcionalmente, no caso ate 16
		float finalAngle = 0;
		// The scale is piecewise: 0–2 maps to 0–90°, 2–4 to 90–135°, 4–8 to 135–180° and 8–16 to
		// 180–225°. For example, 6 gives 90 + 0.75 × 90 = 157.5.
		if(angleAttack <= 2)
		{
			finalAngle = angleAttack * 45f; //angulo at entre 0 e 2 = angulo do inclinometro entre 0 e 90
		}
		else if(angleAttack <= 4)
		{
			finalAngle = 90 + (((angleAttack - 2) / 2f)) * (45);
		}
		else if(angleAttack <= 8)
		{
			finalAngle = 90 + ((angleAttack / 8f)) * 90;
		}
		else 
		{
			finalAngle = 180 + (((angleAttack - 8) / 8f)) * (45); 
		}

		newRotation.z = startRotation.z + finalAngle;
		imgNeedle.localEulerAngles = newRotation;

		txtVerticalSpeed.text = angleAttack.ToString ("f1");

		angleAttackHasToBeOld = newAngleAttack;
	}
}
