/*
 * Holds a wheel's friction and traction curves, its suspension and brake tuning, and its per-step
 * contact, slip, rpm and audio state as public fields. The class has no methods, so nothing in it
 * changes these values.
 */
using UnityEngine;

public class TGWheel : MonoBehaviour
{
	public AnimationCurve frictionCurve;
	public AnimationCurve tractionCurve;
	public float tireGrip;
	public Transform suspensionAnchor;
	public Transform suspensionArm;
	public float radius;
	public float suspensionRun;
	public float damp;
	public float suspensionForce;
	public float brakeForce;
	public float wheelMass;
	public float deltaRpm;
	public float wheelInertia;
	public RaycastHit hit;
	public Vector3 pointVelocity;
	public float pvX;
	public float pvZ;
	public float sideSlip;
	public bool onGround;
	public float rpm;
	public float trpm;
	public float rpmDiff;
	public float compression;
	public AudioSource audioSource;
	public bool playAudio;
}
