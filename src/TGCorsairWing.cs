/*
 * An extra that hides the child named _aerodynamics when switched on and shows it again when
 * switched off; initExtra looks that child up.
 */
using UnityEngine;

public class TGCorsairWing : TGExtra
{
	Transform centerOfGravity;
	
	public override void initExtra()
	{
		centerOfGravity = gameObject.transform.Find("_aerodynamics");
	}

	public override void Off()
	{
		centerOfGravity.gameObject.SetActive(true);
	}

	public override void On()
	{
		centerOfGravity.gameObject.SetActive(false);
	}
}
