/*
 * Keeps a rain object in front of the camera and tilts it by the camera's ground speed, so rain
 * leans with forward or backward motion; FixedUpdate does nothing until Initialize has run.
 */
using UnityEngine;

public class TOD_Rain : MonoBehaviour
{
    public TOD_Camera todCamera;
    public Vector3 offset = new Vector3(0, 12, 15);
    float speed;
    Vector3 oldPos = Vector3.zero;
    float oldTime;
    bool Started;


    public void Initialize(TOD_Camera cam)
    {
        todCamera = cam;
        oldPos = TGAircraft.aircraftTransform.position;
        // Backdating by 0.1 s keeps the first speed division away from zero.
        oldTime = Time.time - 0.1f;
        Started = true;
    }

    void FixedUpdate()
    {
        if (Started)
        {
            float angle = 90 + Mathf.Atan2(todCamera.cameraTransform.position.z - oldPos.z, todCamera.cameraTransform.position.x - oldPos.x) * -Mathf.Rad2Deg;
            angle = Mathf.DeltaAngle(angle, todCamera.cameraTransform.eulerAngles.y);
            speed = Vector3.Distance(todCamera.cameraTransform.position, oldPos) / (Time.time - oldTime);
            // Motion more than 90 degrees off the camera's heading counts as backward, so speed
            // turns negative.
            if (angle > 90 || angle < -90)
                speed *= -1;

            speed = speed > 50 ? 50 : speed;
            speed = speed < -50 ? -50 : speed;

            // Standing still gives pitch -90; speed 50 gives -40 and -50 gives -140.
            transform.localEulerAngles = new Vector3(Mathf.Clamp(speed - 90, -160, 160), todCamera.cameraTransform.eulerAngles.y, 0);
            transform.position = todCamera.cameraTransform.position + (todCamera.cameraTransform.forward * offset.z) + new Vector3(offset.x, offset.y, 0);

            oldPos = todCamera.cameraTransform.position;
            oldTime = Time.time;
        }
    }
}
