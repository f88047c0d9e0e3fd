/*
 * Camera shot that starts from a fixed pose and, each frame, closes in on the target while sliding
 * sideways.
 */
using UnityEngine;

public class CameraFoward : CameraAnimation
{

	void Start()
	{

	}

	void LateUpdate()
	{ 

		if(target!= null)
		{
			// With speed 20 and a 0.02 s frame, the camera steps 0.4 toward the target, then moves
			// -0.2 on local x and 0.02 on local y.
			CamTransform.position = Vector3.MoveTowards(CamTransform.position, target.position, Time.deltaTime * speed);
			CamTransform.Translate(new Vector3(-10 * Time.deltaTime * speed /20, 1 * Time.deltaTime * speed /20, 0));
			CamTransform.LookAt(target);
		}
	}

	protected override void TargetUpdated()
	{
		if (target != null)
		{
			CamTransform.GetComponent<Camera>().fieldOfView = 20;
			CamTransform.position = new Vector3(199.729f, 74.56721f + target.transform.position.y, -104.9677f);
			CamTransform.eulerAngles = new Vector3(15.94860f, -55.65240f, 358.8562f);
			CamTransform.LookAt(target);
		}
	}
}
