/*
 * Moves this object along sibling transforms whose names start with "WayPoint", skipping those
 * starting with "WayPointLast", in child order at Speed units per second. Each fixed step moves
 * toward the current waypoint and slerps the heading toward it until within one degree. Within 5
 * units it advances to the next waypoint, clamping at the last one. Near the end of the list Speed
 * is bled off until it reaches zero, at which point Stop is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class FSAirplaneLandingPermission : MonoBehaviour
{
    Transform WaypointsParent;
    List<Transform> Waypoints = new List<Transform>();
    Transform MyTransform;
    int CurrentWaypoint;
    public float Speed = 10;
    public bool Stop;
    bool NeedRotation = true;
    public float RotationDamping = 2;

    private void Start()
    {
        WaypointsParent = transform.parent;

        for (int i = 0; i < WaypointsParent.childCount; i++)
        {
            if (WaypointsParent.GetChild(i).name.StartsWith("WayPointLast"))
                continue;

            if (WaypointsParent.GetChild(i).name.StartsWith("WayPoint"))
                Waypoints.Add(WaypointsParent.GetChild(i));
        }
        MyTransform = GetComponent<Transform>();
    }

    void FixedUpdate()
    {
        MyTransform.position = Vector3.MoveTowards(MyTransform.position, Waypoints[CurrentWaypoint].position, Time.deltaTime * Speed);

        if (NeedRotation)
        {
            Quaternion NewRotation = Quaternion.LookRotation(Waypoints[CurrentWaypoint].position - MyTransform.position);         

            MyTransform.rotation = Quaternion.Slerp(MyTransform.rotation, NewRotation, Time.deltaTime * RotationDamping);     

            if (Quaternion.Angle(MyTransform.rotation, NewRotation) < 1)
            {
                MyTransform.LookAt(Waypoints[CurrentWaypoint]);
                NeedRotation = false;
            }
        }

        //pra n deslizar
        if (CurrentWaypoint == Waypoints.Count - 3)
        {
            // On the third-to-last waypoint speed falls by 1.5 per second; from 10 it reaches 0 in
            // about 6.7 seconds.
            Speed -= Time.deltaTime * 1.5f;
            if (Speed <= 0)
            {
                Stop = true;
                Speed = 0;
            }
        }

        if (CurrentWaypoint >= Waypoints.Count - 2)
        {
            // From the second-to-last waypoint onward the steeper 2.5 per second deceleration
            // applies.
            Speed -= Time.deltaTime * 2.5f;
            if (Speed <= 0)
            {
                Stop = true;
                Speed = 0;
            }
        }

        if (Vector3.Distance(MyTransform.position, Waypoints[CurrentWaypoint].position) < 5)
        {
            CurrentWaypoint++;

            // Clamping keeps the index valid, so the object keeps homing on the last waypoint.
            if (CurrentWaypoint > Waypoints.Count - 1)
                CurrentWaypoint = Waypoints.Count - 1;

            NeedRotation = true;
        }
    }
}
