/*
 * Moves this object in a loop through the children of its parent whose names start with WayPoint,
 * in child order, turning smoothly toward each one. Start collects them, so the parent must hold
 * at least one. FixedUpdate steps toward the current waypoint at Speed units per second.
 */
using UnityEngine;
using System.Collections.Generic;

public class WayPointsController : MonoBehaviour {
    public float Speed = 10f;

    Transform WaypointsParent;
    List<Transform> Waypoints = new List<Transform>();
    Transform MyTransform;
    int CurrentWaypoint = 0;

    bool NeedRotation = true;

    public float RotationDamping = 2f;

    // Use this for initialization
    void Start () {
        WaypointsParent = transform.parent;

        for (int i = 0; i < WaypointsParent.childCount; i++) {
            if (WaypointsParent.GetChild(i).name.StartsWith("WayPoint")) {
                Waypoints.Add(WaypointsParent.GetChild(i));
            }
        }

        MyTransform = GetComponent<Transform>();
    }
    void FixedUpdate () {
        MyTransform.position = Vector3.MoveTowards(MyTransform.position, Waypoints[CurrentWaypoint].position, Time.deltaTime * Speed);

        if (NeedRotation) {
            // The turn eases in by Slerp at each step, snaps with LookAt once within 1 degree, and
            // then stops until the next waypoint.
            var rotation = Quaternion.LookRotation(Waypoints[CurrentWaypoint].position - MyTransform.position);
            MyTransform.rotation = Quaternion.Slerp(MyTransform.rotation, rotation, Time.deltaTime * (RotationDamping));

            if (Quaternion.Angle(MyTransform.rotation, rotation) < 1f) {
                MyTransform.LookAt(Waypoints[CurrentWaypoint]);
                NeedRotation = false;
            }
        }

        // Within 1 unit, the next waypoint becomes current, wrapping from the last one back to
        // index 0.
        if (Vector3.Distance(MyTransform.position, Waypoints[CurrentWaypoint].position) < 1f) {
            CurrentWaypoint++;

            if (CurrentWaypoint > Waypoints.Count - 1) {
                CurrentWaypoint = 0;
            }

            NeedRotation = true;
        }
    }
}
