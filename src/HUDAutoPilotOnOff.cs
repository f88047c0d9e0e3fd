/*
 * Arms the autopilot from a HUD button and, while armed and above startAltitude, feeds the set
 * target values to the aircraft every frame. onClick flips isEnable, swaps the on/off images and
 * calls onEnable or onDisable. Engaging happens in Update on the first frame the altimeter exceeds
 * startAltitude; needToTell makes the tip and turnAutoPilotOn run once per arming. Each engaged
 * frame pushes every button value whose isSet is true and copies the facade throttle onto the HUD
 * throttle slider.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDAutoPilotOnOff : TGAircraftDependency {

    private float startAltitude = 300f;
    private bool needToTell;
    private HUDThrottle hudThrottle;
    public HUDAutoPilotConfiguration autoPilotConfig;
    public Image buttonOff;
    public Image buttonOn;
    private bool isEnable;
    private bool isAutoPilotOn;

    public override void aircraftOnScene() {
        changeState();
    }

    private void changeState() {
        buttonOn.enabled = isEnable;
        buttonOff.enabled = !isEnable;
    }

    public void onClick() {

        HUDClickSound.playClickSound();

        isEnable = !isEnable;
        changeState();

        if (isEnable) {
            onEnable();
        } else {
            onDisable();
        }
    }

    public void onEnable() {
        needToTell = true;
        if (TGAircraftFacade.altimeterAltitude < startAltitude) {
            HUDTip.setText("Auto Pilot will turn On after " + startAltitude + " ft");
        }
    }

    public void onDisable() {
        needToTell = false;
        // The switch-off is announced only if the autopilot had engaged, not when it was merely
        // armed below startAltitude.
        if (isAutoPilotOn)
            HUDTip.setText("Auto Pilot Off");
        turnAutoPilotOn(false);
    }

    private void Update() {
        if (isEnable && TGAircraftFacade.altimeterAltitude > startAltitude) {
            if (needToTell) {
                needToTell = false;
                HUDTip.setText("Auto Pilot On.");
                turnAutoPilotOn(true);
            }

            if (autoPilotConfig.speed.isSet) {
                TGAircraftFacade.setAutoSpeed(autoPilotConfig.speed.autoPilotValue);

            }

            if (autoPilotConfig.altitude.isSet) {
                TGAircraftFacade.setAutoAltitude(autoPilotConfig.altitude.autoPilotValue);
            }

            if (autoPilotConfig.heading.isSet) {
                TGAircraftFacade.setAutoHeading(autoPilotConfig.heading.autoPilotValue);
            }

            if (autoPilotConfig.verticalSpeed.isSet) {
                TGAircraftFacade.setAutoVerticalSpeed(autoPilotConfig.verticalSpeed.autoPilotValue);
            }

            // hudThrottle is looked up only in turnAutoPilotOn, which the needToTell branch calls
            // before this line on the first engaged frame.
            hudThrottle.slider.value = TGAircraftFacade.throttle;

        }
    }

    public void turnAutoPilotOn(bool isOn) {
        if (hudThrottle == null) {
            hudThrottle = FindObjectOfType<HUDThrottle>();
        }

        isAutoPilotOn = isOn;
        TGAircraftFacade.turnAutoPilotOn(isOn);
    }

}
