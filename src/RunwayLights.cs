using UnityEngine;

/// <summary>
/// The lights of one runway: laid along it from its start, turned as the runway.
/// </summary>
public class RunwayLights : MonoBehaviour
{
    public GameObject init(Quaternion rotation, Vector3 start, Vector3 end, float length)
    {
        transform.rotation = rotation;
        transform.position = start;
        return gameObject;
    }
}
