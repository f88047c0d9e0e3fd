/*
 * Each physics step copies the parent camera's field of view, and optionally its near plane, onto
 * this camera, and sets the far plane to percent of the parent's, clamped to 500–50000.
 */
using UnityEngine;

public class CameraCopyFromParent : MonoBehaviour
{
    private Camera camParent;
    private Camera myCam;
    public bool copyNear = false;
    public float percent = 1;

    // Use this for initialization
    void Start()
    {
        myCam = GetComponent<Camera>();
        camParent = transform.parent.GetComponent<Camera>();
    }

    void FixedUpdate()
    {
        myCam.farClipPlane = Mathf.Clamp(camParent.farClipPlane * percent, 500, 50000);
        myCam.fieldOfView = camParent.fieldOfView;
        if (copyNear)
        {
            myCam.nearClipPlane = camParent.nearClipPlane;
        }
    }
}
