/*
 * Every 0.15 seconds, slides the rigidbody's center of mass along local z between slowSpeedCenter
 * and fastSpeedCenter in proportion to airspeed. It moves a dummy transform and copies the dummy's
 * local position to the body. Start places the dummy at the slow-speed center.
 */
using UnityEngine;

public class TGCenterOfMass : MonoBehaviour {
  

	public Vector3 slowSpeedCenter;
	public Vector3 fastSpeedCenter;
	public Transform centerDummie;
    private Vector3 desloc;
	public float posZ;
	private float time;
    private float f;
    private float difZ;
    private float posHTB;
    /// <summary>
    /// Local units that posZ moves per 0.15-second tick toward its target.
    /// </summary>
    private float spd = 0.1f;

	// Use this for initialization
	void Start ()
	{
	    posZ = slowSpeedCenter.z;
        centerDummie.transform.localPosition = slowSpeedCenter;
    }
	
	// Update is called once per frame
	void Update () {
	    time += Time.deltaTime;

        if (time >= 0.15f)
	    {
	        time = 0;
	        UpdateCOM();
	    }
    }


    private void UpdateCOM()
    {
        if (TGAircraft.aircraft == null)    return;
        
        // Above 1.2 times maxIAS the center of mass is left where it is.
        if ( TGAircraft.aircraft.IAS < TGAircraft.aircraft.maxIAS * 1.2f )
        {
            f = TGAircraft.aircraft.IAS / TGAircraft.aircraft.maxIAS;
            difZ = slowSpeedCenter.z - fastSpeedCenter.z;

            desloc.x = fastSpeedCenter.x;
            desloc.y = fastSpeedCenter.y;

            // Interpolates by f: with slow z 1, fast z -1 and IAS at half of maxIAS, the target is
            // 0. An f above 1 carries it past the fast center.
            posHTB = slowSpeedCenter.z - f * difZ;
            posZ = (posZ < posHTB) ? posZ + spd : posZ - spd;
            posZ = (Mathf.Abs(posZ - posHTB) < spd * 2) ? posHTB : posZ;
            desloc.z = posZ;

            centerDummie.localPosition = desloc;
            TGAircraft.aircraft.myBody.centerOfMass = centerDummie.localPosition;
        }
        
    }
}
