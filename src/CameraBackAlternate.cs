/*
 * Camera shot that starts from a fixed pose with a 15 degree field of view. It then circles the
 * target about the world up axis at speed degrees per second.
 */
using UnityEngine;

public class CameraBackAlternate : CameraAnimation
{
	void Start()
	{
	} 

	void LateUpdate()
	{ 

		if(target!= null)
		{
			CamTransform.LookAt(target);
			CamTransform.RotateAround (target.transform.position, Vector3.up, Time.deltaTime * speed);
		}
	}

	protected override void TargetUpdated()
	{
		if (target != null)
		{
			CamTransform.GetComponent<Camera>().fieldOfView = 15;
			CamTransform.position = new Vector3(-85.02218f, 51.0f + target.transform.position.y, -193.8261f);
			CamTransform.eulerAngles = new Vector3(15.584300f, 22.324100f, 1.365262f);
			CamTransform.LookAt(target);
		}
	}
}
