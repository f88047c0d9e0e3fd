/*
 * Holds placement values for a sky billboard: distance, altitude, azimuth and size.
 */
using UnityEngine;

public class TOD_Billboard : MonoBehaviour
{
    public float Distance = 1f;
    public float Altitude = 0f;
    public float Azimuth = 0f;
    public float Size = 1f;

    /// <summary>
    /// Returns the first T found on this object or on its ancestors, walking upward, or null once
    /// the root is passed.
    /// </summary>
    private T GetComponentInParents<T>() where T : Component
    {
        T component = null;
        Transform transform = base.transform;
        component = transform.GetComponent<T>();
        while (component == null && transform.parent != null)
        {
            transform = transform.parent;
            component = transform.GetComponent<T>();
        }

        return component;
    }
}
