/*
 * Runs one cloud's trigger volume. On entry it moves the shared camera effect in front of the game
 * camera and shows it. While a collider stays inside, it sets the shadow altitude just above the
 * cloud if that collider is higher, and to 0 otherwise. On exit it hides the effect and zeroes the
 * altitude.
 */
using UnityEngine;

public class TGCloud : MonoBehaviour {

	/// <summary>
	/// The spawner assigns this right after instantiation, which is before Start runs; Start
	/// dereferences it, so it must be set by then.
	/// </summary>
	[HideInInspector]
	public TGEffectCloudOnCamera effectOnCamera;
	private MeshRenderer r;

	// Use this for initialization
	void Start () {
		r = effectOnCamera.GetComponent<MeshRenderer> ();
		r.enabled = false;
		// Start hides only the renderer; one second later the whole effect object is deactivated
		// and the renderer re-enabled, so the next trigger entry shows it fully.
		Invoke ("iniciarEffect", 1);
	}

	private void iniciarEffect() {
		effectOnCamera.gameObject.SetActive (false);
		r.enabled = true;
	}
	
	void OnTriggerEnter (Collider other) {
		// The true flag keeps the world pose while reparenting; the next two lines then overwrite
		// the local pose anyway.
		effectOnCamera.gameObject.transform.SetParent (TGAircraft.aircraft.cameraManager.gameCamera.transform,true);
		effectOnCamera.gameObject.transform.localPosition = new Vector3 (0, 0, 5);
		effectOnCamera.gameObject.transform.localEulerAngles = Vector3.zero;
		print ("Executou " + other.name);
		effectOnCamera.gameObject.SetActive (true);
	}

	void OnTriggerExit(Collider other) {
		effectOnCamera.gameObject.SetActive (false);
		ShadowManager.altitudeShadow = 0;
	}

	void OnTriggerStay(Collider other) {
		if (other.transform.position.y > this.transform.position.y) {
			ShadowManager.altitudeShadow = this.gameObject.transform.position.y + 0.5f;
		} else {
			ShadowManager.altitudeShadow = 0;
		}
	}
}
