/*
 * Once a second, turns to face the player aircraft, then turns 180 degrees about its own vertical
 * axis so that its forward axis points away.
 */
using UnityEngine;

public class FSWaypointLookToPlayer : MonoBehaviour {

    Transform MyTransform;
    
    float timerD;
    const float Delay = 1F;

	void Start () {
        MyTransform = GetComponent<Transform>();
	}
	
	void Update () {
        timerD += Time.deltaTime;
        if (timerD > Delay)
        {
            MyTransform.LookAt(TGAircraft.aircraftTransform);
            MyTransform.Rotate(0, 180, 0, Space.Self);
            timerD = 0;
        }
	}
}
