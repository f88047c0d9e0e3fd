/*
 * Drives an array of CameraAnimation components. It forwards each new target to every one of them,
 * then either pins the one at cameraIndex or cycles through them on a timer. Awake disables them
 * all and sets the cursor to the last slot, so the first ActivateNextCamera wraps to slot 0.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class CameraAnimationController : CameraAnimation {
    [Space(20, order = 0)]
    public int cameraIndex;
    public bool useCameraIndex = false;

    [Space(20,order=1)]
    public CameraAnimation[] cameraAnimations;

    int actualCameraIndex;

    void Start() {
        
    }
    void Awake() {
        DestroyImmediate(GetComponent<DepthOfField>());

        actualCameraIndex = cameraAnimations.Length - 1;

        foreach (CameraAnimation camAnim in cameraAnimations) {
            camAnim.enabled = false;
            camAnim.CamTransform = GetComponent<Transform>();
        }

    }

    protected override void TargetUpdated() {
        foreach (CameraAnimation camAnim in cameraAnimations) {
            camAnim.SetTarget(target, size);
        }


        if (!useCameraIndex) {
            // Dropping any pending switch first makes a new target restart the cycle on a fresh
            // timer, instead of adding a second Invoke chain.
            CancelInvoke();
            ActivateNextCamera();
        } else {
            cameraAnimations[cameraIndex].enabled = true;
                cameraAnimations[cameraIndex].SetTarget(target, size);
        } 

    }

    void ActivateNextCamera() {
        cameraAnimations[actualCameraIndex].enabled = false;
        actualCameraIndex++;
        // With three cameras the index runs 2, 0, 1, 2, and each camera stays active for its own
        // animationTotalTime.
        actualCameraIndex %= cameraAnimations.Length;
        cameraAnimations[actualCameraIndex].enabled = true;
        cameraAnimations[actualCameraIndex].SetTarget(target, size);

        Invoke("ActivateNextCamera", cameraAnimations[actualCameraIndex].animationTotalTime);
    }
}
