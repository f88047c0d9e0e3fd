/*
 * Scrolls a cloud offset over time and turns the sky's billboard transform along with it. CloudUV
 * starts at random values in each component. Each frame x and z drift against the wind direction,
 * y creeps forward, and all three wrap into 0..1. OffsetUV turns the object's world position into
 * a small extra offset.
 */
using System;
using UnityEngine;

public class TOD_Animation : MonoBehaviour
{
    [Tooltip("Speed of the wind that is acting on the clouds.")]
    public float WindSpeed = 1f;
    [Tooltip("Wind direction in degrees.")]
    public float WindDegrees;

    public Vector3 CloudUV { get; set; }

    public Vector3 OffsetUV
    {
        get
        {
            // The position is scaled by 0.0001 and then turned by the inverse yaw, so 10000 units
            // along x at yaw 0 gives an offset of 1.
            Vector3 position = transform.position * 0.0001f;

            // Rotate the gameobject translations according to inverse gameobject rotations
            Quaternion offsetRotationY = Quaternion.Euler(0f, -transform.rotation.eulerAngles.y, 0f);

            return offsetRotationY * position;
        }
    }

    private TOD_Sky sky;

    protected void Start()
    {
        sky = GetComponent<TOD_Sky>();
        CloudUV = new Vector3(UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value);
    }

    protected void Update()
    {
        // WindDegrees 0 gives direction (0,1), which is wind along z only; 90 gives (1,0), which
        // is wind along x.
        float nWindX = Mathf.Sin(Mathf.Deg2Rad * WindDegrees);
        float nWindY = Mathf.Cos(Mathf.Deg2Rad * WindDegrees);
        float nDeltaTime = Time.deltaTime;

        nDeltaTime *= 0.001f;
        float nDeltaWind = WindSpeed * nDeltaTime;

        float x = CloudUV.x;
        float y = CloudUV.y;
        float z = CloudUV.z;

        y += nDeltaTime * 0.1f;
        x = x - (nDeltaWind * nWindX);
        z = z - (nDeltaWind * nWindY);

        // Only the fractional part is kept, so -0.25 becomes 0.75.
        x = x - Mathf.Floor(x);
        y = y - Mathf.Floor(y);
        z = z - Mathf.Floor(z);

        CloudUV = new Vector3(x, y, z);

        // One full wrap of y turns the billboards once around the vertical axis.
        sky.Components.BillboardTransform.localRotation = Quaternion.Euler(0f, (y * 360f), 0f);
    }
}
