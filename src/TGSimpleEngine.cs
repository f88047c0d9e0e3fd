using UnityEngine;

/// <summary>
/// A simple engine: the shaft speed and the force it hands to what it drives.
/// </summary>
public class TGSimpleEngine : MonoBehaviour
{
    public float rpm;
    public float outputForce;
}
