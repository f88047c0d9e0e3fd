using UnityEngine;

public class PinchZoom2 : MonoBehaviour {
	
	public float maxDistance; // Set in instance
	public float minDistance; // Set in instance

	public bool changed;

	private float perspectiveZoomSpeed = 0.05f;        // The rate of change of the field of view in perspective mode.
	public float orthoZoomSpeed = 0.2f;        // The rate of change of the orthographic size in orthographic mode.
	[HideInInspector]
	public float scale = 0.5f;

	void Start(){
		scale = 0.5f;
	}

	void Update(){
	
		// If there are two touches on the device...
		if (Input.touchCount == 2)
		{
			// Store both touches.
			Touch touchZero = Input.GetTouch(0);
			Touch touchOne = Input.GetTouch(1);
			
			// Find the position in the previous frame of each touch.
			Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
			Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
			
			// Find the magnitude of the vector (distance) between the touches in each frame.
			float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
			float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
			
			// Find the difference in the distances between each frame.
			float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

			scale += deltaMagnitudeDiff * perspectiveZoomSpeed;
			scale = Mathf.Clamp( scale, minDistance, maxDistance);

			changed = true;

		}else{
			changed = false;
		}

	}
}
