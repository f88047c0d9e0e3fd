/*
 * Plays a trail and a sound for a smoke object, then detaches it from its parent and destroys it 3
 * s later. Detaching happens 2 s after start, or sooner once the object has risen more than 1 unit
 * above its starting height.
 */
using UnityEngine;

public class RoadSmokeManager : MonoBehaviour {

    public AudioSource audioSource;
    private float myY;
    private TrailRenderer trailRender;

    private float timeToDescolar = 2;
    private float timeToDestroy = 3;

	// Use this for initialization
	void Start () {
        Invoke("descolar", timeToDescolar);
        myY = transform.position.y;
        trailRender = GetComponent<TrailRenderer>();
	    trailRender.startWidth = TGAircraft.aircraft.aircraftInfo.aircraftType == TGAircraftBuilder.AircraftPadrao.Jato ?1:0.25f;
        float speed = TGAircraft.aircraft.magnitudeRigidbody;
        // Volume follows the aircraft's magnitudeRigidbody capped at 1, and the pitch is 0.8, 0.9,
        // 1.0 or 1.1.
        audioSource.volume = speed >= 1 ? 1 : speed;
        audioSource.pitch = 0.8f + ((float)Random.Range(0, 4)/10f);

	}
	
	// Update is called once per frame
	void Update () {
        if (transform.position.y > myY + 1)
        {
            CancelInvoke("descolar");
            descolar();
        }
    }

    private void descolar()
    {
        gameObject.transform.parent = null;
        Invoke("destruir", timeToDestroy);
    }
    private void destruir()
    {
        Destroy(gameObject);
    }
}
