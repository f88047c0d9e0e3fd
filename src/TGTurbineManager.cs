/*
 * Spins a turbine or propeller from the aircraft throttle and, above a power threshold, swaps the
 * blade mesh for spinning planes. On every tenth physics step, FixedUpdate eases percentPower
 * toward throttle times the engine multiplier and sets the spin rates; the steps in between reuse
 * those rates. In a scene whose name contains "menus", the target is full power. Start picks the
 * idle floor and fade threshold from the aircraft type, and createSounds adds two 3D audio sources
 * that the getters return.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TGTurbineManager : MonoBehaviour {

	public Vector3 axis = new Vector3 (0, 0, 1);
	public bool isOn = true;
	public float power = 1000.0f;
	private Vector3 rotation;
	private Vector3 rotationPlane;

	[HideInInspector]
	public Vector3 axisRotating = Vector3.zero;

	public AudioSource turningOff;
	public AudioSource starter;

	public float percentPower = 0;
	public float percentPowerNext = 0;

	private float speedPower = 0.1f;
	private float powerToFade = 0.15f;

	public int idTurbine = 0;
	private int ctd;

	private bool fakeMovement = false;

	// Use this for initialization
	void Start () {
		if (SceneManager.GetActiveScene ().name.ToLower ().IndexOf ("menus") >= 0) {
			fakeMovement = true;
		}
		rotation = new Vector3 (0, 0, 0);
		rotationPlane = new Vector3 (0, 0, 0);
		if (helice != null) {
			firstScaleHelice = helice.transform.localScale;
		} 
		if (plane != null) {
			// Moving plane to this object's parent keeps it from inheriting the hub rotation
			// applied below.
			plane.parent = this.transform.parent;
			firstScalePlaneCockpit = planeCockpit.transform.localScale;
		}

		// speedPower also serves as the lowest power while the turbine is on: 0.3 for helicopters,
		// 0.1 otherwise.
		speedPower = TGAircraft.aircraft.aircraftInfo.aircraftType == TGAircraftBuilder.AircraftPadrao.Helicopter ? 0.3f: 0.1f;
		powerToFade = TGAircraft.aircraft.aircraftInfo.aircraftType == TGAircraftBuilder.AircraftPadrao.Helicopter ? 0.3f: 0.15f;
	}

	/// <summary>
	/// Both sources are fully 3D with linear falloff from 1 to 1000 units, no Doppler and no
	/// spread, and neither plays on awake or loops.
	/// </summary>
	public void createSounds () {
		//Sons das turbinas
		turningOff = this.gameObject.AddComponent<AudioSource> ();
		turningOff.playOnAwake = false;
		turningOff.loop = false;
		turningOff.rolloffMode = AudioRolloffMode.Linear;
		turningOff.maxDistance = 1000;
		turningOff.minDistance = 1;
		turningOff.dopplerLevel = 0;
		turningOff.spread = 0;
		turningOff.spatialBlend = 1;
		starter = this.gameObject.AddComponent<AudioSource>();
		starter.playOnAwake = false;
		starter.loop = false;
		starter.rolloffMode = AudioRolloffMode.Linear;
		starter.maxDistance = 1000;
		starter.minDistance = 1;
		starter.dopplerLevel = 0;
		starter.spread = 0;
		starter.spatialBlend = 1;
	}

	public AudioSource getStarter() {
		return starter;
	}

	public AudioSource getTurningOff() {
		return turningOff;
	}

	public Transform helice;
	public Transform plane;
	public Transform planeCockpit;
	private Vector3 firstScaleHelice;
	private Vector3 firstScalePlaneCockpit;
	private bool planeLeft = false;
	private float planeRotation = 0;
	private float planeRotationHastoBe = 0.1f;

	void FixedUpdate () {
		if (TGAircraft.aircraft == null) {
			return;
		}
		ctd++;
		float throttle = TGAircraftFacade.throttle;
		percentPowerNext = isOn ? throttle : 0;
		float minimumPowerForRuning = isOn ? speedPower : 0;

		// An engine multiplier of 0 drives the target to 0 unless the menu scene forces 1.
		percentPowerNext = fakeMovement ? 1 : TGAircraft.aircraft.engineManager.engineOnMultiplier * percentPowerNext;


		if (ctd % 10 == 0) {
			percentPowerNext = (percentPowerNext > 1) ? 1 : percentPowerNext;
			float speedToSpin = 30.0f;
			// Time.deltaTime inside FixedUpdate is the fixed step, so at 0.02 s power moves 0.004
			// per update (0.0004 when off and below 0.1). With a zero multiplier the step is a
			// flat 0.05.
			float equator = (((!isOn && percentPower < 0.1f )? 0.02f: 0.2f)) * Time.deltaTime;
			equator = (TGAircraft.aircraft.engineManager.engineOnMultiplier == 0) ? (0.05f) : (equator) ;
			percentPower += (percentPower < percentPowerNext) ? (equator) : (-equator);
			// Snaps to the target within two steps so the value does not shake around it.
			percentPower = (Mathf.Abs (percentPower - percentPowerNext) < (equator * 2)) ? percentPowerNext : percentPower;
			//Reajustes
			percentPower = (percentPower <= minimumPowerForRuning) ? minimumPowerForRuning : percentPower;

			// For example, percentPower 0.5 and throttle 0.5 give 15 + 5 = 20 degrees per physics
			// step about each axis component that is set.
			rotation.x = (speedToSpin * percentPower) + (1.0f * 10) * throttle;
			rotation.y = (speedToSpin * percentPower) + (1.0f * 10) * throttle;
			rotation.z = (speedToSpin * percentPower) + (1.0f * 10) * throttle;
			rotation.x *= axis.x;
			rotation.y *= axis.y;
			rotation.z *= axis.z;
			rotationPlane = rotation;

			// These are the rates divided by 30, so 20 degrees gives about 0.67.
			axisRotating.x = rotation.x / speedToSpin;
			axisRotating.y = rotation.y / speedToSpin;
			axisRotating.z = rotation.z / speedToSpin;
		} 

		// The blade/plane swap needs both transforms; without them, only non-Fighter aircraft spin
		// the hub.
		if (helice != null && plane != null) {
			this.transform.Rotate (rotation);
			// Above the threshold the blade is hidden, the outside plane is hidden and the cockpit
			// plane is shown at its original scale, whichever camera is in use.
			if (percentPower > powerToFade) {
				helice.transform.localScale = Vector3.zero;
				if (TGAircraftFacade.isCockpitCamera) {
					plane.transform.localScale = Vector3.zero;
					planeCockpit.transform.localScale = firstScalePlaneCockpit;
				} else {
					plane.transform.localScale = Vector3.zero;
					planeCockpit.transform.localScale = firstScalePlaneCockpit;
				} 

				planeLeft = false;
				plane.Rotate (axis/10.0f);
				// planeLeft was just cleared, so the tilt target is always -0.3.
				planeRotationHastoBe = planeLeft ? 0.3f: -0.3f;

				// The tilt moves 0.01 per physics step and snaps within 0.02, so from 0 it reaches
				// -0.3 in about 29 steps.
				planeRotation += (planeRotation < planeRotationHastoBe) ? (0.01f):(-0.01f);
				planeRotation = Mathf.Abs (planeRotation - planeRotationHastoBe) < 0.02f ? planeRotationHastoBe : planeRotation;

				rotationPlane.x = axis.x * planeRotation;
				rotationPlane.y = axis.y * planeRotation;
				rotationPlane.z = axis.z * planeRotation;
				plane.Rotate (rotationPlane);
				planeCockpit.Rotate(rotationPlane);
				// Together with the earlier Rotate, the hub turns three times the base rate above
				// the threshold.
				this.transform.Rotate (rotation * 2);		
			} else {
				helice.transform.localScale = firstScaleHelice;
				plane.transform.localScale = Vector3.zero;
				planeCockpit.transform.localScale = Vector3.zero;
			}
		} else if (TGAircraft.aircraft.aircraftInfo.aircraftType != TGAircraftBuilder.AircraftPadrao.Fighter) {
			this.transform.Rotate (rotation);
		}
	}
}
