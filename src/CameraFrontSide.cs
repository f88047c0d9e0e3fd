/*
 * Camera shot that starts from a fixed pose. Each frame it drops, pushes along local z by
 * speed/0.65 (about 1.54 times speed), and orbits the target by -speed degrees per second.
 */
using UnityEngine;

public class CameraFrontSide : CameraAnimation
{

	void LateUpdate()
	{ 

		if(target!= null)
		{
			CamTransform.Translate(new Vector3(0, -Time.deltaTime * speed/1.5f,  Time.deltaTime * speed/0.65f));
			CamTransform.RotateAround(target.transform.position, Vector3.up, -Time.deltaTime * speed);
			CamTransform.LookAt(target);
		}
	}

	protected override void TargetUpdated()
	{
		if (target != null)
		{
			CamTransform.GetComponent<Camera>().fieldOfView = 15;
			CamTransform.eulerAngles = new Vector3(19.11580f, 171.5092f, 7.550200f);
			CamTransform.position = new Vector3(-22.05235f, 56.38491f + target.transform.position.y, 142.6327f);
			CamTransform.LookAt(target);
		}
	}

}
