/*
 * Camera shot that starts from a fixed pose. Each frame it moves along local x and z and orbits
 * the target about world up at speed degrees per second, keeping it in view.
 */
using UnityEngine;

public class CameraRotateBackwards : CameraAnimation
{

	void Start()
	{
	} 

	void LateUpdate()
	{ 

		if(target!= null)
		{
			CamTransform.Translate(new Vector3( Time.deltaTime * speed,0 , Time.deltaTime * speed));
			CamTransform.RotateAround (target.transform.position, Vector3.up, Time.deltaTime * speed);
			CamTransform.LookAt(target);
		}
	}

	protected override void TargetUpdated()
	{
		if (target != null)
		{
			CamTransform.GetComponent<Camera>().fieldOfView = 20;
			CamTransform.eulerAngles = new Vector3(18.478400f,-56.2299f, -2.999800f);
			CamTransform.position = new Vector3(95.677280f, 45.3973f + target.transform.position.y, -65.49682f);
			CamTransform.LookAt(target);
		}
	}

}
