/*
 * Holds one Light assigned in the inspector.
 */
using UnityEngine;

public class TGCockpitLight : MonoBehaviour {

    public Light cockpitLight;

}
