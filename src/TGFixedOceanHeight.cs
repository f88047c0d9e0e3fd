/*
 * Pins the object's world height to oceanHeight every frame and leaves x and z free.
 */
using UnityEngine;

public class TGFixedOceanHeight : MonoBehaviour
{   
    public float oceanHeight;
    void Update ()
    {
        Vector3 newPos = transform.position;
        newPos.y = oceanHeight;
        transform.position = newPos;
    }
}
