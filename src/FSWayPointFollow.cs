/*
 * Moves an object along the sibling transforms whose names start with WayPoint, in child order,
 * turning toward each one as it goes. Movement starts from zero and ramps back up to the
 * configured Speed at 5 units per second each second. A Bus loops the route and waits while the
 * player aircraft is more than 400 units away. Once the aircraft has stayed grounded on the bus
 * for a second, the bus carries it by making it kinematic and parenting it. Followers that are not
 * a Bus stop advancing at the last waypoint, and an Airplane also slows there. DestroyThis ends
 * the run with explosions, a falling spin and an objective report to the parent
 * FSMissionController.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class FSWayPointFollow : MonoBehaviour {
    
	public float Speed = 10f;
	/// <summary>
	/// True while turning toward the current waypoint. It is cleared once within 1 degree and set
	/// again on each arrival.
	/// </summary>
	private bool NeedRotation = true;
	public float RotationDamping = 2f;

	private Transform WaypointsParent;
	private List<Transform> Waypoints = new List<Transform>();
    private Transform MyTransform;

    int CurrentWaypoint;
    public bool Stop;
    public bool Bus;
    public bool Airplane;
    bool AirplaneAppeared;
    public bool IgnorePlayerDist;

    public bool IsDestroyed;

    /// <summary>
    /// Counts fixed steps so that the player distance is checked only every tenth step.
    /// </summary>
    int ctd;
    bool SlowDone;
    /// <summary>
    /// The configured Speed, kept here while Speed itself restarts at zero.
    /// </summary>
    float SavedSpeed;

    float Timer;
    bool Locking;
    bool DoVelocitySlow;

    bool StartFall;

    public GameObject Explosion;

    void Start ()
	{
        // Waypoints are siblings of this object under the same parent, which also carries the
        // FSMissionController used by DestroyThis.
        WaypointsParent = transform.parent;

        for (int i = 0; i < WaypointsParent.childCount; i++)
        {
            if (WaypointsParent.GetChild(i).name.StartsWith("WayPoint"))
            {
                Waypoints.Add(WaypointsParent.GetChild(i));
            }
        }

        MyTransform = GetComponent<Transform>();

        SavedSpeed = Speed;
        Speed = 0;

	}

    void FixedUpdate ()
	{
        if (Speed < SavedSpeed)
        {
            Speed += Time.deltaTime * 5;
        }

		if (DoVelocitySlow == true && SlowDone == false && Bus == true)
		{
            ReduceAirplaneVelocity();
        }

        // Until the aircraft first comes within 400 units the bus stays stopped; after that this
        // check never runs again. Locking keeps Stop from being cleared once the aircraft has been
        // taken on.
        if (AirplaneAppeared == false && Bus == true && IgnorePlayerDist == false)
        {
            ctd++;
            if (ctd % 10 == 0)
            {
                if (Vector3.Distance(TGAircraft.aircraftTransform.position, MyTransform.position) > 400)
                {
                    Stop = true;
                }
                else
                {
                    if (Locking == false) {
                        Stop = false;
                    }
                    AirplaneAppeared = true;
                }
            }
        }

        // The falling spin runs before the Stop check, so a destroyed follower keeps turning even
        // though it no longer moves along the route.
        if (StartFall == true)
        {
            MyTransform.Rotate(0, -10 * Time.deltaTime, 10 * Time.deltaTime);
        }

        if (Stop == true) {
            return;
        }

		MyTransform.position = Vector3.MoveTowards(MyTransform.position, Waypoints[CurrentWaypoint].position, Time.deltaTime * Speed);

		if (NeedRotation)
		{
			// A Slerp factor of Time.deltaTime * RotationDamping closes a fixed share of the
			// remaining angle each step, for example 2 * 0.02 = 4% at a 0.02 s step. The snap
			// below finishes the last degree.
			Quaternion lookOnLook = Quaternion.LookRotation(Waypoints[CurrentWaypoint].position - MyTransform.position);
			MyTransform.rotation = Quaternion.Slerp(MyTransform.rotation, lookOnLook, Time.deltaTime * RotationDamping);

			float angle = Quaternion.Angle(MyTransform.rotation, lookOnLook);
			if (angle < 1)
			{
				MyTransform.LookAt(Waypoints[CurrentWaypoint]);
				NeedRotation = false;
			}
		}

		// Arrival means being within 1 unit. The index then wraps to 0 for a Bus and stays on the
		// last waypoint otherwise; for example, with 4 waypoints index 4 becomes 0 or 3.
		if (Vector3.Distance(MyTransform.position, Waypoints[CurrentWaypoint].position) < 1f)
		{
			CurrentWaypoint++;
            if (CurrentWaypoint > Waypoints.Count - 1)
            {
                if (Bus == true) {
                    CurrentWaypoint = 0;
                }
                else {
                    CurrentWaypoint = Waypoints.Count - 1;
                }
            }

            // While the index is on the last waypoint, Speed drops by 3 per second on each step
            // spent within 1 unit of it. Stop is set if Speed falls to zero or below.
            if (Airplane == true && CurrentWaypoint > Waypoints.Count - 2) {
				Speed -= Time.deltaTime * 3;
                if (Speed <= 0) {
                    Stop = true;
                    Speed = 0;
                }
            }

			NeedRotation = true;
		}
	}

    void OnTriggerStay(Collider other)
    {
        if (Airplane == true) //airplane cannot trigger this
            return;

        // Timer adds up seconds while MissionCheck stays in the trigger. After one second the bus
        // takes the aircraft on only if it is grounded on two or more wheels and not below this
        // object.
        if (Locking == false && other.name.IndexOf("MissionCheck") >= 0)
        {
            Timer += Time.deltaTime;
            if (Timer >= 1 && TGAircraft.aircraft.wheelsManager.isGroundedTwoWheelsOrMore() == true)
            {
                if (TGAircraft.aircraftTransform.position.y >= MyTransform.position.y)
                {
                    DoVelocitySlow = true;
                    Locking = true;
                }
            }
        }
    }

	void ReduceAirplaneVelocity()
	{
		// Making the body kinematic and parenting the aircraft here lets it ride along with the
		// follower. Each step moves it 2 * deltaTime of the way toward a point 10 units above.
		TGAircraft.aircraft.myBody.isKinematic = true;
		TGAircraft.aircraftTransform.rotation = MyTransform.rotation;
		TGAircraft.aircraftTransform.SetParent (MyTransform, true);
		TGAircraft.aircraftTransform.position = Vector3.Lerp (TGAircraft.aircraftTransform.position, MyTransform.position + Vector3.up*10, 2*Time.deltaTime);

		if (Vector3.Distance (TGAircraft.aircraftTransform.position, MyTransform.position) < 1) {
			SlowDone = true;
		}
	}

    public void DestroyThis ()
    {
        // Guards against repeat calls so that the objective is reported only once.
        if (IsDestroyed == true)
            return;

        Collider myCol = GetComponent<SphereCollider>();
        myCol.enabled = false;
        GetComponent<Rigidbody>().isKinematic = false;

        StartCoroutine(ExplosionEnum());
        IsDestroyed = true;
        StartFall = true;
        Stop = true;
        WaypointsParent.GetComponent<FSMissionController>().OnCompleteTrigger(false);
    }

    IEnumerator ExplosionEnum ()
    {
        for (int i = 0; i < 25; i++)
        {
            Vector3 myRandomPos = transform.position;
            // These values are used for instantiation, and the explosion is then parented with
            // worldPositionStays false. So each explosion ends up at this local offset from the
            // object: within 70, 50 and 100 units on x, y and z.
            myRandomPos = new Vector3(UnityEngine.Random.Range(-70f, 70f), UnityEngine.Random.Range(-50f, 50f), UnityEngine.Random.Range(-100f, 100f));

            GameObject newExpl = Instantiate(Explosion, myRandomPos, Quaternion.identity);
            newExpl.transform.SetParent(transform, false);

            ParticleSystem[] particles = newExpl.GetComponentsInChildren<ParticleSystem>();
            for (int a = 0; a < particles.Length; a++)
            {
                ParticleSystem.MainModule main = particles[a].main;
                main.startSize = new ParticleSystem.MinMaxCurve(35f, 60f);
            }

            // 25 explosions half a second apart run for about 12.5 seconds.
            yield return new WaitForSeconds(0.5f);
        }
    }
}
