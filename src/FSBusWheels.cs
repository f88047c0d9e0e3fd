/*
 * Collects child transforms whose names start with "Wheel" into a four-slot array, then spins each
 * one about its local x axis at 250 degrees per second.
 */
using UnityEngine;

public class FSBusWheels : MonoBehaviour 
{
	Transform[] WheelTransforms;
	float DeltaTimer;

	void Start()
	{
		WheelTransforms = new Transform[4];
		for (int i = 0; i < transform.childCount; i++)
		{
			if (transform.GetChild(i).name.StartsWith("Wheel"))
			{
				WheelTransforms[i - 1] = transform.GetChild(i);
			}
		}
	}

	void Update()
	{
		DeltaTimer = Time.deltaTime;
		for (int i = 0; i < WheelTransforms.Length; i++)
		{
			WheelTransforms[i].Rotate(250 * DeltaTimer, 0, 0);
		}
	}
}
