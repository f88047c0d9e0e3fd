/*
 * Keeps a low-pass filtered device acceleration and a calibration rotation that treats the current
 * reading as the neutral pose. FixedUpdate updates the filter, Calibrate captures it (one second
 * after Start, or when called from elsewhere), and FixedAcceleration returns readings rotated into
 * that pose.
 */
using UnityEngine;
using UnityEngine.UI;

public class CalibrationManager : MonoBehaviour
{
    private static Vector3 accel;
    private static Vector3 prev;
    private static Matrix4x4 calibrationMatrix;

    static float kFilterFactor = 0.5f;
    public static Vector3 accelerationSnapshot;


    void Start()
    {
        Invoke("autoCalibrate", 1);
    }

    void autoCalibrate()
    {
        Calibrate();
    }

    // Calibrate as if flat faceup to user
    public static void Calibrate()
    {
        accelerationSnapshot = accel;
        Quaternion rotateQuaternion = Quaternion.FromToRotation(new Vector3(0.0f, 0.0f, -1.0f), accelerationSnapshot);
        Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, rotateQuaternion, new Vector3(1.0f, 1.0f, 1.0f));
        calibrationMatrix = matrix.inverse;
    }

    public static Vector3 FixedAcceleration()
    {
        Vector3 acceleration = calibrationMatrix.MultiplyVector(accel);
        acceleration.x = accel.x;
        return acceleration;
    }

    void FixedUpdate()
    {
        // Each step blends half the new normalized reading with half the previous value.
        accel = Input.acceleration.normalized * kFilterFactor + (1.0f - kFilterFactor) * prev;
        prev = accel;
    }
}
