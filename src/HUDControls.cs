/*
 * Runs the control-settings panel and the opening and end-of-mission messages. aircraftOnScene
 * writes default PlayerPrefs on first run, loads the saved tilt and sensitivity, applies the saved
 * accelerometer or joystick choice, and schedules a chain of tips through Invoke. onBack and
 * onResume close the panel and save the settings. setMissionStatus shows the result banner above
 * its siblings and starts its countdown.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class HUDControls : TGAircraftDependency {

    public HUDPause hudPause;
    public GameObject hudControl;
    private bool isAcelerometer = true;
    public GameObject verticalTilt;
    public GameObject horizontalTilt;
    public GameObject sensivity;
    public Slider sliderHorizontal;
    public Slider sliderVertical;
    public Slider sliderSensivity;
    public Image barHorizontal;
    public Image barVertical;
    public Image barSensivity;
    public Image accNormal;
    public Image accSelected;
    public Image joystickNormal;
    public Image joystickSelected;
    public TextMeshProUGUI lblHorizontal;
    public TextMeshProUGUI lblVertical;
    public TextMeshProUGUI lblSensivity;
    public HUDMissionStatus missionStatus;
    public Transform transformLayout;
    public GameObject simulationTime;
    public GameObject HudCompletedMission;
    public GameObject airportPoint;

    /// <summary>
    /// Counted in Update; changeControl plays no click while fewer than 500 frames have been
    /// counted.
    /// </summary>
    private int ctdSound;

    public override void aircraftOnScene() {

        int firstTime = PlayerPrefs.GetInt("CONTROLS_IS_VIRGIN");
        // Any value other than 6969, including the 0 that GetInt returns for a missing key,
        // rewrites the defaults: camera index 1, and 1 for both tilts and the joystick
        // sensitivity.
        if (firstTime != 6969) {
            PlayerPrefs.SetInt("SavedCameraIndex", 1);
            PlayerPrefs.SetInt("CONTROLS_IS_VIRGIN", 6969);
            PlayerPrefs.SetFloat("CONTROLS_VERTICAL_TILT", 1);
            PlayerPrefs.SetFloat("CONTROLS_HORIZONTAL_TILT", 1);
            PlayerPrefs.SetFloat("CONTROLS_SENSIVITY_JOYSTICK", 1);
        }



        // saveValues writes 0 for accelerometer and 1 for joystick; a missing key reads as 0 and
        // selects the accelerometer.
        int isJoystick = PlayerPrefs.GetInt("CONTROLS_SET");

        // This must run before changeControl, which copies the joystick sensitivity back from the
        // facade onto its slider.
        loadValues();

        if (isJoystick == 0) {
            changeControl(true);
        } else {
            changeControl(false);
        }

        missionStatus.gameObject.SetActive(false);

        int ctd = PlayerPrefs.GetInt("CalibrateTutorial");
        // The calibration tip comes on the first five runs (CalibrateTutorial 0 to 4). After that
        // the mission tip comes directly. Both appear two seconds after aircraftOnScene.
        if (ctd < 5) {
            Invoke("tipCalibrate", 2f);
            PlayerPrefs.SetInt("CalibrateTutorial", ctd + 1);
        } else {
            Invoke("tellMission", 2f);
        }
    }

    private void tipCalibrate() {
        // On mobile the calibration tip stays for six seconds before the mission tip; elsewhere
        // the mission tip follows at once.
        if (BrilaNia.isMobilePlatform()) {
            HUDTip.setText("Press Pause to calibrate your controls.");
            Invoke("tellMission", 6f);
        } else {
            tellMission();
        }
    }

    private void tellMission() {
        HUDTip.setText("Fly from " + TGAircraftFacade.missionStartingAirport + " to " + TGAircraftFacade.missionEndingAirport);
        Invoke("tellHaveANiceFLight", 6f);
    }

    private void tellHaveANiceFLight() {
        HUDTip.setText("Have a nice flight!");
    }

    private void Update() {
        ctdSound++;
    }

    private void loadValues() {
        float vertical = PlayerPrefs.GetFloat("CONTROLS_VERTICAL_TILT");
        float horizontal = PlayerPrefs.GetFloat("CONTROLS_HORIZONTAL_TILT");
        float sensivity = PlayerPrefs.GetFloat("CONTROLS_SENSIVITY_JOYSTICK");

        sliderVertical.value = vertical;
        sliderHorizontal.value = horizontal;
        TGAircraftFacade.setVerticalTilt(vertical);
        TGAircraftFacade.setHorizontalTilt(horizontal);
        TGAircraftFacade.setSensivityJoystick(sensivity);
    }

    private void saveValues() {
        PlayerPrefs.SetInt("CONTROLS_SET", (isAcelerometer ? 0 : 1));
        PlayerPrefs.SetFloat("CONTROLS_VERTICAL_TILT", sliderVertical.value);
        PlayerPrefs.SetFloat("CONTROLS_HORIZONTAL_TILT", sliderHorizontal.value);
        // Sensitivity is read from the facade rather than its slider; onChangeSensivity keeps the
        // two equal.
        PlayerPrefs.SetFloat("CONTROLS_SENSIVITY_JOYSTICK", TGAircraftFacade.getSensivityJoystick());
    }

    public void onChangeHorizontalTilt() {
        barHorizontal.fillAmount = sliderHorizontal.value;
        TGAircraftFacade.setHorizontalTilt(sliderHorizontal.value);


        // The label is written only while active. A slider value of 0.75 shows "75 %".
        if (lblHorizontal.gameObject.activeInHierarchy) {
            lblHorizontal.text = (int)(sliderHorizontal.value * 100) + " %";
        }
    }

    public void onChangeVerticalTilt() {
        barVertical.fillAmount = sliderVertical.value;
        TGAircraftFacade.setVerticalTilt(sliderVertical.value);

        if (lblVertical.gameObject.activeInHierarchy) {
            lblVertical.text = (int)(sliderVertical.value * 100) + " %";
        }
    }

    public void onChangeSensivity() {
        barSensivity.fillAmount = sliderSensivity.value;
        TGAircraftFacade.setSensivityJoystick(sliderSensivity.value);
        lblSensivity.text = (int)(sliderSensivity.value * 100) + " %";
    }

    //back to PAUSE
    public void onBack() {
        HUDClickSound.playClickSound();
        hudPause.gameObject.SetActive(true);
        hudControl.SetActive(false);
        saveValues();
    }

    public void onResume() {
        HUDClickSound.playClickSound();
        hudControl.SetActive(false);
        hudPause.onResume();
        saveValues();
    }

    public void changeControl(bool acelerometer) {

        if (ctdSound > 500) {
            HUDClickSound.playClickSound();
        }

        TGAircraftFacade.setUsingAcelerometer(acelerometer);
        isAcelerometer = acelerometer;

        accNormal.enabled = !acelerometer;
        joystickSelected.enabled = !acelerometer;
        accSelected.enabled = acelerometer;
        joystickNormal.enabled = acelerometer;

        verticalTilt.SetActive(acelerometer);
        horizontalTilt.SetActive(acelerometer);
        sensivity.SetActive(!acelerometer);

        // Reloads the sensitivity slider, then runs all three handlers so bars, labels and facade
        // values match the chosen mode.
        sliderSensivity.value = TGAircraftFacade.getSensivityJoystick();

        onChangeVerticalTilt();
        onChangeHorizontalTilt();
        onChangeSensivity();
    }

    public void setMissionStatus(bool complete, bool FSMissionFailed = false) {

        missionStatus.gameObject.SetActive(true);

        missionStatus.title.text = complete ? "MISSION COMPLETED" : "MISSION FAILED";

        // FSMissionFailed replaces the subtitle with a plain failure text, whatever complete is.
        if (!FSMissionFailed)
            missionStatus.subtitle.text = complete ? "Congratulations!" : "Your airplane has been destroyed!";
        else
            missionStatus.subtitle.text = "Mission Failed";

        // The last sibling draws on top, so the banner covers the other HUD elements.
        transformLayout.SetAsLastSibling();
        missionStatus.startContadorParaMenu(10, complete);
    }

}
