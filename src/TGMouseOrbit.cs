/*
 * Orbits the camera around target from mouse or touch drags. Each Update sets distance from the
 * starting value, sumFirstDistance and PinchZoom2's scale. When no pinch is active and
 * TGAircraftFacade.clickAbleToOrbit allows it, drags become yaw and pitch. The camera is then
 * placed above and behind at that distance, kept above a minimum height and aimed at target. Past
 * 300 released frames, or after centerView, the angles decay toward zero. Start needs a PinchZoom2
 * on the same object.
 */
using UnityEngine;

public class TGMouseOrbit 
    : MonoBehaviour {

    public float distance = 15.0f;

    bool FirstClick;
    Vector3 MouseStart;
    [HideInInspector]
    public float CameraAngleY;
    [HideInInspector]
    public float CameraAngleX = 180.0f;
    public Transform target;
    float speedOfRotationX = 1f;
    float speedOfRotationY = 0.5f;
    public float minYAngle = -30;
    public float maxYAngle = 10;
    int ctdReset;
    Vector3 firstPosition;
    Vector3 resetQuaternion;
    int CLICK_BEGAN = 1;
    int CLICK_END = 0;
    bool canCenterView;
    float CameraAngleXToBe;
    float CameraAngleYToBe;
    int stateClick;
    int ctdClick;
    PinchZoom2 pinch;
    float firstDistance;

    public float sumFirstDistance;

    float alturaCamera = 0.25f;
    TouchPhase phase;

    bool centerViewEnable = true;
    public void Start() {
        ctdReset = 0;
        pinch = this.GetComponent<PinchZoom2>();
        // With distance 15, scale is clamped to -4.5..22.5, so distance spans 10.5..37.5 plus
        // sumFirstDistance.
        pinch.maxDistance = distance * 1.5f;
        pinch.minDistance = (-distance * 0.3f);
        firstDistance = distance;
    }

    /// <summary>
    /// Acts on the previous state. Every released frame past 300 arms centering, and a pressed
    /// frame resets the count and cancels centering, including one started by centerView.
    /// </summary>
    void changeClickState(int state) {
        switch (stateClick) {
            case 0:

                ctdClick++;

                if (ctdClick > 300) {
                    canCenterView = centerViewEnable ? (true): false;
                }

                break;
            case 1:
                ctdClick = 0;
                canCenterView = false;
                break;
        }

        stateClick = state;

    }
    // Angles throw camera
    public void Update() {

        if (target != null) {



            // Recomputed every frame; PinchZoom2 starts scale at 0.5, so the first distance is
            // 15.5 for the default 15.
            distance = firstDistance + sumFirstDistance + pinch.scale;

            // Runs on the second Update with a target and on the first one after any frame without
            // a target, zeroing the angles.
            if (ctdReset == 1) {
                this.transform.position = firstPosition;
                CameraAngleX = 0;
                CameraAngleY = 0;

                this.transform.localPosition = this.transform.up * (distance * alturaCamera);
                this.transform.localPosition += this.transform.forward * distance * -1;
                this.transform.LookAt(target);
            }

            bool cliking = false;

            // The last touch decides; stationary touches leave cliking unchanged.
            for (int i = 0; i < Input.touchCount; i++)
            {
                if (Input.GetTouch(i).phase == TouchPhase.Began || Input.GetTouch(i).phase == TouchPhase.Moved)
                {
                    cliking = true;
                }
                else if (Input.GetTouch(i).phase == TouchPhase.Ended || Input.GetTouch(i).phase == TouchPhase.Canceled)
                {
                    cliking = false;
                }
            }

            if (!cliking)
            {
                cliking = Input.GetMouseButton(0);
            }
            
            // While a two-finger pinch is zooming, drags neither rotate nor update the click
            // state.
            if (!pinch.changed) {

                changeClickState((cliking ? CLICK_BEGAN : CLICK_END));

                // Only on click
                if (cliking && TGAircraftFacade.clickAbleToOrbit) {
                    // MouseStart is set only on the first pressed frame and never resampled, so
                    // holding the pointer 100 pixels right for 0.02 s keeps adding 100*1*0.02 = 2
                    // degrees each frame.
                    if (FirstClick  ) {
                        MouseStart = Input.mousePosition;
                        FirstClick = false;
                    }
            		
			        // + the delta rotation made by mouse on X axis
                    CameraAngleX += (Input.mousePosition - MouseStart).x * speedOfRotationX * Time.deltaTime;
			
			        // + the delta rotation made by mouse on Y axis
                    CameraAngleY += (Input.mousePosition - MouseStart).y * -speedOfRotationY * Time.deltaTime;
			
			        // in the limits of 360 degrees rotation
                    CameraAngleX = CameraAngleX > 180 ? CameraAngleX - 360 : (CameraAngleX < -180 ? CameraAngleX + 360 : CameraAngleX);
                    // Pitch wraps to -180..180 and is then clamped to minYAngle..maxYAngle,
                    // -30..10 by default: 200 wraps to -160, which clamps to -30.
                    CameraAngleY = CameraAngleY > 180 ? CameraAngleY - 360 : (CameraAngleY < -180 ? CameraAngleY + 360 : CameraAngleY);

                    // in the limits of the vertical angles
                    CameraAngleY = CameraAngleY > maxYAngle ? maxYAngle : (CameraAngleY < minYAngle ? minYAngle : CameraAngleY);

                } else {
                    FirstClick = true;
                }
            }
            // The world rotation is rebuilt from the stored yaw and pitch every frame, pressed or
            // not.
            this.transform.eulerAngles = new Vector3(CameraAngleY, CameraAngleX, 0);

            // Moves up by a quarter of distance and back by distance along the new axes: distance
            // 20 gives 5 up and 20 back.
            this.transform.localPosition = this.transform.up * (distance * alturaCamera);
			this.transform.localPosition += this.transform.forward * distance *-1;

            if (canCenterView) {
                // Keeps 95% each frame: 40 degrees drops below 1 after about 72 frames (40*0.95^72
                // ≈ 0.99).
                CameraAngleX *= 0.95f;
                CameraAngleY *= 0.95f;

                if (Mathf.Abs(CameraAngleX) <= 1 && Mathf.Abs(CameraAngleY) <= 1) {
                   canCenterView = false;
                }
               
            }

            
            // The floor is altimeterCorrection plus 2 when distance exceeds 30, else plus 1; the
            // camera is raised to it, never lowered.
            float minimumHighCameraView = TGAircraft.altimeterCorrection +(distance > 30?2:1);
            float minimumHighCameraViewFinal = this.transform.position.y < minimumHighCameraView ? minimumHighCameraView : this.transform.position.y;
            transform.position = new Vector3(transform.position.x, minimumHighCameraViewFinal, transform.position.z);
            // Aims after the height clamp so the final view includes the lift.
            transform.LookAt(target);

            // Captured only on the very first frame with a target, for the reset block above.
            if (ctdReset == 0) {           
                firstPosition = this.transform.position;
            }
            ctdReset++;
        } else {
            // Losing the target sets up the reset block for the next frame that has one.
            ctdReset = 1;
        }
    }
    /// <summary>
    /// Starts the decay toward zero; any press cancels it through changeClickState.
    /// </summary>
    public void centerView() {
        canCenterView = true;
    }
}
