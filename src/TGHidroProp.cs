/*
 * Each physics step it reads the TGSimpleEngine on the parent, computes a point-mass inertia,
 * scales the engine's force by efficiencyFactor and spins this transform about local z. The parent
 * must carry that engine, or Start leaves the reference null.
 */
using UnityEngine;

public class TGHidroProp : MonoBehaviour
{
	public float mass;

	public float radius;

	public float efficiencyFactor;

	public float outputForce;

	public float shaftLength;

	public TGSimpleEngine connectedEngine;

	public Rigidbody targetRigidbody;

	public float inertiaMoment;

	public float angularAccel;

	public float deltaRotation;

	private void Start()
	{
		connectedEngine = transform.parent.GetComponent<TGSimpleEngine>();
	}

	private void FixedUpdate()
	{
		inertiaMoment = mass * (radius * radius);
		// rpm divided by 9.549 gives radians per second; e.g. 955 rpm gives about 100.
		deltaRotation = connectedEngine.rpm / 9.549f;
		outputForce = connectedEngine.outputForce * efficiencyFactor;
		transform.Rotate(Vector3.forward, deltaRotation * Mathf.Rad2Deg * Time.deltaTime);
	}
}
