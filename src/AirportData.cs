using UnityEngine;

/// <summary>
/// An airport of a city world: its runway thresholds in pairs, one at each end of a runway, named
/// Runway_&lt;ICAO&gt;_&lt;number&gt;_Threshold, with their positions and rotations, and which of its parts
/// the spawners place around it.
/// </summary>
public class AirportData : MonoBehaviour
{
    public string[] Names;
    public Vector3[] Positions;
    public Quaternion[] Rotations;

    public bool HasBuildings;
    public bool HasLines;
    public bool HasRunways;
    public bool HasTarmac;
}
