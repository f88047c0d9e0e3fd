/*
 * Drag-to-look for a camera. Each frame it reads touches or the left mouse button and turns
 * pointer movement into yaw and pitch on top of the current local angles. It clamps the result and
 * publishes it in eulerLocalRotation, which TGGameCamera copies onto the cabin camera. After 1000
 * released frames, or after centerView, it instead steps every axis back toward zero until
 * centered.
 */
using UnityEngine;

public class MouseLook 
    : MonoBehaviour {

    [HideInInspector]
    public static Vector3 eulerLocalRotation = Vector3.zero;

    public string ZoomInputAxis = string.Empty;
    public float ZoomSpeed = 100.0f;
    public float MinFOV = 1.0f;
    public float MaxFOV = 179.0f;

    // The aircraft rotation
    private float CameraAngleX = 180.0f; // Horizontal rotation
    public Vector3 startOrientation;
    bool FirstClick;
    Vector3 MouseStart;
    float speedOfRotationX = 0.16f; // Horizontal speed
    private float CameraAngleY; // Vertical rotation
    float speedOfRotationY = 0.1f;   // Vertical speed

    public void Start() {

        startOrientation = this.gameObject.transform.localEulerAngles;
    }

    public Vector3 resetView;
    int ctdReset;
    int ctdLook;
    public bool canCenterView;
    /// <summary>
    /// Values passed to changeClickState; stateClick keeps the last one.
    /// </summary>
    int CLICK_BEGAN = 1;
    int CLICK_END = 0;
    int stateClick;
    int ctdClick;
    int ctdCenterView;

    /// <summary>
    /// Acts on the previous state before storing the new one. Released frames count up and arm
    /// centering exactly at frame 1000, so it fires once per release. Any pressed frame resets the
    /// count.
    /// </summary>
    void changeClickState(int state) {
        switch (stateClick) {
            case 0:
                ctdClick++;

                if (ctdClick == 1000)
                {
                    canCenterView = true;      
                }

                break;
            case 1:
                ctdClick = 0;
                break;
        }

        stateClick = state;

    }

    // Angles throw camera
    public void Update() {

        ctdLook++;

        // ctdReset is 0 only on the first Update, so resetView is applied once.
        if (ctdReset == 0)
        {
            transform.localEulerAngles = resetView;
            ctdReset++;
        }

        bool cliking = false;

        // The last touch listed decides; a stationary touch leaves cliking unchanged.
        foreach (Touch touch in Input.touches) {
            if (touch.phase == TouchPhase.Began) {
                cliking = true;
            }else if(touch.phase == TouchPhase.Moved) {
                cliking = true;
            } else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
                cliking = false;
            }
        }

        if (!cliking){
            // The mouse button is checked only when no touch counts as pressed.
            cliking = Input.GetMouseButton(0);
        }

        changeClickState((cliking? CLICK_BEGAN : CLICK_END));

        // Only on click
        if (cliking && HUDClickManager.clickOutsideUI) {
            // Rotation only happens while pressed and HUDClickManager reports the press outside
            // the UI; the first pressed frame sets MouseStart so it adds nothing.
            if (FirstClick ) {
                MouseStart = Input.mousePosition;
                FirstClick = false;
            }
      	
			// + the delta rotation made by mouse on X axis
            float xCamere = (Input.mousePosition - MouseStart).x;
            // A 100-pixel drag with deltaTime 0.02 adds 100*0.16*0.02 = 0.32 degrees to
            // CameraAngleX.
            CameraAngleX += xCamere * speedOfRotationX * Time.deltaTime;
			
			// + the delta rotation made by mouse on Y axis
            float yCamera = (Input.mousePosition - MouseStart).y;
            // Pitch is inverted: moving up lowers the X angle.
            CameraAngleY += yCamera * -speedOfRotationY * Time.deltaTime;


            // Resampling every other frame keeps the delta to one or two frames of motion instead
            // of the whole drag.
            if (ctdLook % 2 == 0)
            {
                MouseStart = Input.mousePosition;
            }
        } else {
            FirstClick = true;

            // Zeroed on release so toBeRotation keeps the current angles.
            CameraAngleX = 0;
            CameraAngleY = 0;
        }

        // The accumulated angles are added to the current local angles every frame, not set as
        // absolute values.
        Vector3 toBeRotation = new Vector3(this.transform.localEulerAngles.x + CameraAngleY, this.transform.localEulerAngles.y + CameraAngleX, this.transform.localEulerAngles.z);

        // Unity returns 0..360, so pitch is held to 0..50 or 290..360, that is -70 to 50 degrees:
        // 60 becomes 50 and 250 becomes 290.
        toBeRotation.x = (toBeRotation.x < 180 && toBeRotation.x > 50) ? 50 : ((toBeRotation.x > 180 && toBeRotation.x < 290) ? 290 : toBeRotation.x);
        // Yaw is held to -130..115: 120 becomes 115 and 200 becomes 230.
        toBeRotation.y = (toBeRotation.y < 180 && toBeRotation.y > 115) ? 115 : ((toBeRotation.y > 180 && toBeRotation.y < 230) ? 230 : toBeRotation.y);

        if (canCenterView) {
            Vector3 deslocToReset = new Vector3(1,1,1);

            Vector3 newRotation = transform.localEulerAngles;
            // Maps each angle to -180..180 so stepping toward zero takes the short way round.
            newRotation.x = (newRotation.x>180)?newRotation.x-360:newRotation.x;
            newRotation.y = (newRotation.y>180)?newRotation.y-360:newRotation.y;
            newRotation.z = (newRotation.z>180)?newRotation.z-360:newRotation.z;
            // Each axis moves 1 degree toward zero and then snaps to 0 inside 2 degrees: 10
            // becomes 9, and 2.5 becomes 1.5 and then 0 in the same step.
            newRotation.x += newRotation.x > 0 ? -deslocToReset.x : deslocToReset.x;
            newRotation.y += newRotation.y > 0 ? -deslocToReset.y : deslocToReset.y;
            newRotation.z += newRotation.z > 0 ? -deslocToReset.z : deslocToReset.z;
            newRotation.x = Mathf.Abs(newRotation.x) < deslocToReset.x * 2 ? 0 : newRotation.x;
            newRotation.y = Mathf.Abs(newRotation.y) < deslocToReset.y * 2 ? 0 : newRotation.y;
            newRotation.z = Mathf.Abs(newRotation.z) < deslocToReset.z * 2 ? 0 : newRotation.z;
            this.transform.localEulerAngles = newRotation;

            float x = Mathf.Abs(transform.localEulerAngles.x);
            float y = Mathf.Abs(transform.localEulerAngles.y);
            float z = Mathf.Abs(transform.localEulerAngles.z);

            float min = 0.005f;
            // The snap to exactly 0 is what lets all three pass this test and end centering.
            if (x < min && y < min && z < min)
            {
                canCenterView = false;
                ctdCenterView = 0;
            }

			ctdCenterView ++;

        } else {
            transform.localEulerAngles = toBeRotation;
		}
        // Published every frame, whether centering or not.
        eulerLocalRotation = this.transform.localEulerAngles;
    }

    /// <summary>
    /// The return toward zero begins on the next Update and replaces drag rotation until it
    /// finishes.
    /// </summary>
    public void centerView()
    {
        canCenterView = true;
    }
}
