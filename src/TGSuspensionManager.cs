/*
 * Casts a ray down from above the wheel and moves the wheel's dummy and suspension transforms so
 * the wheel rests on the hit surface. Initialize must run first: Update does nothing until it has
 * set the layer, the vertical gap between wheel and suspension, and the ray length.
 */
using UnityEngine;

public class TGSuspensionManager : MonoBehaviour {

	private RaycastHit hit;
	public TGNovaWheel novaWheel;
	public LayerMask layerMask;
	private float OffsetY = 0;
	private float MaximumSuspMove = 0;
	private bool Initialized = false;
	private Vector3 RayPoint = Vector3.zero;
	
	public void Initialize() {
		//Wheel CollisionLayer
		int newLayer = LayerMask.NameToLayer("Wheel");
		this.gameObject.layer = newLayer;
		OffsetY = Mathf.Abs(this.novaWheel.transform.position.y - this.novaWheel.suspensao.position.y);
		// For example, a radius of 0.5 gives 0.825, and a rear jet wheel gets 0.825 * 1.5 =
		// 1.2375.
		MaximumSuspMove = this.novaWheel.radius * 1.65f;
		if (!this.novaWheel.isFrontWheel && (TGAircraft.aircraft.aircraftInfo.aircraftType == TGAircraftBuilder.AircraftPadrao.Jato)) {
			MaximumSuspMove *= 1.5f;
		}
		RayPoint = new Vector3(0,MaximumSuspMove, 0);
		Initialized = true;
	}

	void Update() {
		if (!Initialized || this.novaWheel == null || this.novaWheel.dummie == null || this.novaWheel.suspensao == null) {
			return;
		}
		// The ray starts MaximumSuspMove above this object and runs twice that far, so it reaches
		// the same distance below.
		if (Physics.Raycast (this.transform.position + RayPoint, -this.transform.up, out hit, MaximumSuspMove * 2.0f, layerMask)) {
			// Moves the dummy along its own up axis by its height above the hit point plus radius
			// and gap; the result is exact only while that axis is vertical.
			this.novaWheel.dummie.position -= novaWheel.dummie.up * (this.novaWheel.dummie.position.y - (hit.point.y + this.novaWheel.radius + OffsetY));
			this.novaWheel.suspensao.position = this.novaWheel.dummie.position;
		} else {
			// With no ground in reach, the dummy goes back to the suspension's position.
			this.novaWheel.dummie.position = this.novaWheel.suspensao.position;
		}
	}
}
