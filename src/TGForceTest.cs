using UnityEngine;

public class TGForceTest : MonoBehaviour {

	public float force = 100;
	public Rigidbody myBody;
	public GameObject centerOfMass;
	private int ctd;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if (ctd < 10) {
			myBody.velocity = Vector3.zero;
		}
		ctd++;
		print (myBody.velocity);
	}
}
