/*
 * Camera shot that sets a fixed pose on a new target, then clears it so the motion follows the
 * object named target_camera.
 */
using UnityEngine;

public class CameraFront : CameraAnimation
{

	void LateUpdate()
	{ 
		// Searched by name every frame while no target is set. Without that object the camera
		// stays still.
		if(target== null)
		{	
			GameObject go = GameObject.Find("target_camera");
			if(go != null)
				target = go.transform;
		}
		if(target!= null)
		{
			CamTransform.Translate(new Vector3(Time.deltaTime* speed*2, -Time.deltaTime * speed, Time.deltaTime * speed));
			CamTransform.LookAt(target);
		}

	}

	protected override void TargetUpdated()
	{
		if (target != null)
		{
			CamTransform.GetComponent<Camera>().fieldOfView = 25;
			CamTransform.position = new Vector3(37.05f, 18.0f + target.transform.position.y, 64.47f);
			CamTransform.eulerAngles = new Vector3(15.950600f, -145.74130f, -1.3915f);
			CamTransform.LookAt(target);
			target = null;
		}
	}
}
