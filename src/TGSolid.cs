/*
 * Data for one body part: mass, area, density and its surface kind.
 */
using UnityEngine;
using UnityEngine.UI;

public class TGSolid : MonoBehaviour {
 
    public enum Surface { NonLift, Wing, Elevator, Rudder }
    public float mass;
    public float area;
    public Surface surface = Surface.NonLift;
    public float density= 1;

 }
