/*
 * Pause menu actions: pausing the game when opened, and unpausing and closing itself through
 * HUDMenu.onClick on resume, calibrate or save. resume relies on HUDMenu being in its paused
 * state, since onClick toggles it; called otherwise it would reopen the menu.
 */
using UnityEngine;

public class HUDPause : MonoBehaviour {
    public HUDMenu hudMenu;
    public GameObject hudControl, hudWeather;
    public GameObject controls, calibrateObj;
    public HUDControls hudC;
    [HideInInspector]
    public bool Firstpaused = false;

    void Start() {
        // Touch controls and tilt calibration are offered only on mobile platforms.
        if (BrilaNia.isMobilePlatform()) {
            controls.SetActive(true);
        } else {
            controls.SetActive(false);
            calibrateObj.SetActive(false);
        }
    }
    public void onCalibrate() {
        HUDClickSound.playClickSound();
        CalibrationManager.Calibrate();
        resume();
        HUDTip.setText("Calibration OK.");
    }

    public void OnControls() {
        HUDClickSound.playClickSound();
        hudControl.SetActive(true);
        hudC.onChangeHorizontalTilt();
        hudC.onChangeVerticalTilt();
    }

    public void onWeatherTime() {
        HUDClickSound.playClickSound();
        hudWeather.SetActive(true);
        HUDWeaterTime hWT = hudWeather.GetComponent<HUDWeaterTime>();
        hWT.updateScreen();
    }

    public void onResume() {
        HUDClickSound.playClickSound();
        resume();
    }

    public void onQuit() {
        HUDClickSound.playClickSound();
        TGAircraftFacade.returnT0MainMenu();
    }

    public void pause() {
        BrilaNia.PauseGame(true);
        BrilaNia.MuteAudio(false);
        Firstpaused = true;
    }

    void resume() {
        BrilaNia.PauseGame(false);
        hudMenu.onClick();
    }


    public void onSaveGame() {

        SaveAndLoadGame save = FindObjectOfType<SaveAndLoadGame>();
        // FindObjectOfType returns null when no SaveAndLoadGame is in the scene, and this call
        // then throws.
        save.save();
        // Goes through onResume, so a click sound plays and the menu closes after saving.
        onResume();
    }
}
