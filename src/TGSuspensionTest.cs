/*
 * Keeps a wheel collider's height between a fixed pivot and the last grounded height, using a
 * grounded flag that ignores brief contact changes.
 */
using UnityEngine;

public class TGSuspensionTest : MonoBehaviour {

	WheelCollider wheel;
	float lastYGrounded;
	Transform firstPivot;
	int ctdGround = 0;
	private bool forceGrounded = true;
	private bool canMove = false;

	// Use this for initialization
	void Start () {
		wheel = GetComponentInChildren<WheelCollider> ();
		GameObject newPivot = new GameObject("Pivot");
		newPivot.transform.parent = wheel.transform;
		newPivot.transform.localPosition = Vector3.zero;
		newPivot.transform.localEulerAngles = Vector3.zero;
		// Reparenting through the property keeps the wheel's world pose, so the pivot stays where
		// the wheel started while the wheel itself moves.
		newPivot.transform.parent = wheel.transform.parent;
		firstPivot = newPivot.transform;
	}
	
	// Update is called once per frame
	void Update () {
		int done = 10;
		// The counter rises on grounded frames and falls otherwise, within 0..10. The flag turns
		// on only at 10 and off only at 0, and keeps its last value in between.
		ctdGround = (wheel.isGrounded) ? ctdGround + 1 : ctdGround - 1;
		ctdGround = (ctdGround <= 0) ? ( 0 ): ( ctdGround >= done ) ? done : ctdGround;
		forceGrounded = (ctdGround == 0) ? false : (ctdGround == done) ? true: forceGrounded;
		if (forceGrounded) {
			lastYGrounded = firstPivot.position.y;
			canMove = true;
		}
		// Once the wheel has been grounded, canMove stays true for good.
		if (canMove) {
		// The pivot's rise since the last grounded frame; it is 0 on any frame where the flag was
		// just set.
		float moveY = firstPivot.position.y - lastYGrounded;

			float compare = Mathf.Abs(wheel.transform.position.y - firstPivot.position.y);
			// The wheel is only shifted while it is within 1 unit of the pivot vertically.
			if (compare < 1) {
				wheel.transform.position = new Vector3 (wheel.transform.position.x, wheel.transform.position.y - moveY, wheel.transform.position.z);
			}

			// The two checks keep the wheel's height between lastYGrounded and the pivot's height.
			if (wheel.transform.position.y < lastYGrounded) {
				wheel.transform.position = new Vector3 (wheel.transform.position.x, lastYGrounded, wheel.transform.position.z);
			} 
			if (wheel.transform.position.y > firstPivot.position.y) {
				wheel.transform.position = new Vector3 (wheel.transform.position.x, firstPivot.position.y, wheel.transform.position.z);
			} 
		}
	}
}
