/*
 * Camera shot that takes a fixed pose on a new target, then flies left and down while orbiting
 * CAMERACabine on a tilted axis, facing the target.
 */
using UnityEngine;

public class CameraFlyLeft : CameraAnimation
{
	GameObject cabin;

	void Start()
	{

	}

	void LateUpdate()
	{ 
		// Searched by name each frame until found. On the first find the camera shifts along local
		// x by the cabin's negated local y, and motion waits for both objects.
		if(cabin == null)
		{
			cabin =  GameObject.Find("CAMERACabine");
			if(cabin != null)
			{
				CamTransform.Translate(new Vector3(-cabin.transform.localPosition.y, 0, 0));
			}
		}

		if(target!= null && cabin != null)
		{
			CamTransform.Translate(new Vector3(-Time.deltaTime * speed, -Time.deltaTime * speed/4, 0));
			CamTransform.RotateAround(cabin.transform.position, new Vector3(0,1,0.25f), -Time.deltaTime * speed/2);
			CamTransform.LookAt(target);
		}
	}

	protected override void TargetUpdated()
	{
		if (target != null)
		{
			CamTransform.GetComponent<Camera>().fieldOfView = 15;
			CamTransform.position = new Vector3(146.6059f, 56.67799f + target.transform.position.y, -13.59322f);
			CamTransform.eulerAngles = new Vector3(16.55620f, -65.67010f, 0.31480f);
			CamTransform.LookAt(target);
		}
	}
}
