using UnityEngine;

public class TGWindowFlick : MonoBehaviour {
	
	public bool goLeft = false;
	private Vector3 firstPos = Vector3.zero;
	public static bool forceWindowNow = false;

	// Use this for initialization
	void Start () {
		firstPos = this.transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		this.transform.localPosition = firstPos;
		if (forceWindowNow) {
			this.transform.localPosition += this.transform.right * (goLeft ? -10 : 10);
		}
	}
}
