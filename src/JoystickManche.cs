/*
 * Turns device tilt, an on-screen stick, or keyboard and joystick axes into aileron and elevator
 * input on every physics step once the camera animation is done. Mobile uses the accelerometer or
 * the stick. Other platforms use the stick, or the input axes when usingAccelerometer is true.
 * Values are clamped to ±1 and cut to zero inside a dead zone. Tilt mode then corrects the roll by
 * the aircraft's bank, and the result goes to TGAircraftFacade unless the autopilot is on, with the
 * axes' rudder whenever it changes (rudderButton holds its last value, so the HUD rudder keeps its
 * own otherwise). The static axis holds the last raw roll and pitch values.
 */
using UnityEngine;

public class JoystickManche : MonoBehaviour {

    public static bool usingAccelerometer = true;
    static public Vector2 axis = Vector2.zero;

    private float manualX;
    private float manualY;
    private float manualZ;
    public static float rudderButton = 0;

    private HUDJoystick joystick;
    private bool joystickOnScreen;

    private float max = 1f;
    private float min = 0.01f;

    private Vector3 accel = Vector3.zero;

    public JoystickManche() {
        this.joystickOnScreen = false;
    }

    void Start() {
        gameObject.AddComponent<CalibrationManager>();
    }

    /// <summary>
    /// Finds the HUD stick once and shows it only when the accelerometer is off; the static mode
    /// flag is set even if no stick exists.
    /// </summary>
    public void setJoystickOnScreen(bool acelerometer) {

        if (joystick == null) {
            joystick = GameObject.FindObjectOfType<HUDJoystick>();
        }

        usingAccelerometer = acelerometer;

        if (joystick != null) {
            if (!acelerometer) {
                joystick.gameObject.SetActive(true);
                joystickOnScreen = true;
            } else {
                joystick.gameObject.SetActive(false);
                joystickOnScreen = false;
            }
        }
    }

    void FixedUpdate() {
        if (!CameraManager.AnimationDone) return;

        if (BrilaNia.isMobilePlatform()) {

            if (usingAccelerometer) {
                controllerAccelerometer();
            } else {
                controllerManche();
            }

        } else {

            if (!usingAccelerometer) {
                controllerManche();
            } else {
                controllerSetas();
            }

        } //Fim do if isMobile

        manualX = Mathf.Clamp(manualX, -max, max);
        manualY = Mathf.Clamp(manualY, -max, max);
        manualZ = Mathf.Clamp(manualZ, -max, max);

        manualX = Mathf.Abs(manualX) < min ? 0 : manualX;
        // The elevator dead zone is ten times smaller: 0.001 against 0.01.
        manualY = Mathf.Abs(manualY) < min / 10 ? 0 : manualY;
        manualZ = Mathf.Abs(manualZ) < min ? 0 : manualZ;

        if (usingAccelerometer)
            controlesComBaseNaInclinacaoDaTela();

        if (!TGAircraft.aircraft.autoPilot.autoPilotOn) {
            TGAircraftFacade.setAileronInput(manualX);
            TGAircraftFacade.setElevatorInput(manualY);
            if (manualZ != rudderButton)
                TGAircraftFacade.setRudderInput(manualZ);
            rudderButton = manualZ;
        }

        //Calibração via teclado
        if (Input.GetKey(KeyCode.C))
            CalibrationManager.Calibrate();

    }

    void controlesComBaseNaInclinacaoDaTela() {

        if (TGAircraft.aircraftTransform == null)
            return;

        Vector3 acRot = TGAircraft.aircraftTransform.localEulerAngles;

        // Maps Euler angles from 0..360 to -180..180, so 340 becomes -20.
        acRot.x = acRot.x >= 180 ? (acRot.x - 360) : acRot.x;
        acRot.y = acRot.y >= 180 ? (acRot.y - 360) : acRot.y;
        acRot.z = acRot.z >= 180 ? (acRot.z - 360) : acRot.z;

        acRot.z = -acRot.z;

        float max_z = 90;
        float max_y = 90;
        acRot.z = acRot.z < -max_z ? -max_z : acRot.z > max_z ? max_z : acRot.z;
        acRot.y = acRot.y < -max_y ? -max_y : acRot.y > max_y ? max_y : acRot.y;
        
        Vector3 manual = new Vector3(manualY * max_y, 0, manualX * max_z);
        Vector3 desloc = new Vector3(acRot.x - manual.x, acRot.y - manual.y, acRot.z - (manual.z*0.75f));
        // Equals 0.75 × manualX minus bank/90. A bank of 20 (raw 340, then negated) with manualX
        // 0.5 gives 0.375 − 0.222 ≈ 0.15, so the input eases as the aircraft rolls. This runs
        // after the clamp, so the result can reach ±1.75.
        manualX = -desloc.z / max_z;
    }

    void controllerAccelerometer() {

        // Inside FixedUpdate, Time.deltaTime is the fixed step, so at 0.02 s the scaling totals
        // 0.02 × 40 × 5 = 4 before the tilt factors.
        accel = CalibrationManager.FixedAcceleration() * Time.deltaTime * 40f;

        manualX = accel.x * 5f;
        manualY = -accel.y * 5f;

        manualX = manualX * TGAircraftFacade.getHorizontalTilt();
        manualY = manualY * TGAircraftFacade.getVerticalTilt();

        axis.x = manualX;
        axis.y = manualY;

    }

    void controllerManche() {
        // Without a visible stick, the previous values are kept.
        if (joystickOnScreen) {
            float sensivity = TGAircraftFacade.getSensivityJoystick();
            manualX = joystick.inputX * sensivity;
            manualY = -joystick.inputY * sensivity;
        }
    }

    void controllerSetas() {

        manualX = Input.GetAxis(TGInputsManager.inputAileron) + Input.GetAxis(TGInputsManager.inputAileronJoystick);
        manualY = Input.GetAxis(TGInputsManager.inputElevator) + Input.GetAxis(TGInputsManager.inputElevatorJoystick);
        manualZ = Input.GetAxis(TGInputsManager.inputRudder) + Input.GetAxis(TGInputsManager.inputRudderJoystick);

        axis.x = manualX;
        axis.y = manualY;
    }

}
