/*
 * Head-wobble camera that also orbits lookObject about the world Y axis at speed degrees per
 * second.
 */
using UnityEngine;

public class RotateCamAround 
    : HeadMovement {

	public GameObject lookObject;
	public float speed = 1f;

    protected override void MainMovement()
	{
		transform.RotateAround(lookObject.transform.position,Vector3.up,-speed*Time.deltaTime);
	}
}
