/*
 * Inspector data for a helicopter: its display name, its category and the camera distance.
 */
using UnityEngine;

public class AircraftInfoHelicopter : MonoBehaviour {

    public string aircraftName;
    public AircraftCategory aircraftCategory;

    public float cameraDistance = 30;
    
}
