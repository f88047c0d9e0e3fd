/*
 * Camera shot that jumps to a fixed pose above the target's height when given a target. Each frame
 * it then drifts along its own axes while keeping the target in view.
 */
using UnityEngine;

public class CameraBack : CameraAnimation
{
	void Start()
	{

	}

	void LateUpdate()
	{ 

		if(target!= null)
		{
			CamTransform.Translate(new Vector3(Time.deltaTime* speed, -Time.deltaTime * speed, -Time.deltaTime * speed));
			CamTransform.LookAt(target);
		}
	}

	protected override void TargetUpdated()
	{
		if (target != null)
		{
			CamTransform.GetComponent<Camera>().fieldOfView = 20;
			CamTransform.LookAt(target);
			CamTransform.position = new Vector3(-87.4f, 64.9f + target.transform.position.y, -91.1f);
			CamTransform.eulerAngles = new Vector3(24.17890f, 44.40367f, 7.447601f);
		}
	}
}
