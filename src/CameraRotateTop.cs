/*
 * Camera shot that starts from a fixed pose on a new target, then orbits the target at half speed
 * while facing CAMERACabine rather than the target.
 */
using UnityEngine;

public class CameraRotateTop : CameraAnimation
{
	GameObject cabin;

	void Start()
	{

	}

	void LateUpdate()
	{ 
		// Found by name each frame until present, with a one-off shift along local x by the
		// cabin's negated local y. Nothing moves before both objects exist.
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
			CamTransform.Translate(new Vector3(Time.deltaTime * speed, -Time.deltaTime * speed, Time.deltaTime * speed));
			CamTransform.RotateAround (target.transform.position, Vector3.up, -Time.deltaTime * speed / 2.0f);
			CamTransform.LookAt(cabin.transform);
		}
	}

	protected override void TargetUpdated()
	{
		if (target != null)
		{
			CamTransform.GetComponent<Camera>().fieldOfView = 20;
			CamTransform.eulerAngles = new Vector3(36.57900f, 207.4793f, 1.080600f);
			CamTransform.position = new Vector3(47.856920f, 82.20704f + target.transform.position.y, 108.6002f);
			CamTransform.LookAt(target);
		}
	}
}
