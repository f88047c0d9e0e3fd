// Stand-in for the Time of Day sky asset: TOD_Camera, the camera and transform the sky effects draw with.
using UnityEngine;

/// <summary>Sits on a camera; UpdateComponents (also run at Awake) picks up that camera and its transform.</summary>
public class TOD_Camera : MonoBehaviour
{
	public Camera cameraComponent { get; private set; }
	public Transform cameraTransform { get; private set; }

	public void UpdateComponents()
	{
		cameraComponent = GetComponent<Camera>();
		cameraTransform = transform;
	}

	void Awake()
	{
		UpdateComponents();
	}
}
