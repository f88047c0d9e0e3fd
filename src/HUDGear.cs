/*
 * Links the landing-gear slider and three status lights to the aircraft's gear manager.
 * aircraftOnScene starts a once-a-second gearStatus poll. When the gear state changes, the poll
 * schedules each light to turn red for up or green for down after a short random delay. snapGear
 * returns early for fixed gear or a grounded aircraft, asks the gear manager to move only when the
 * gear is fully up or down, and snaps the slider to 0 or 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDGear : TGAircraftDependency {

    public Slider gearSlider;
    public Image status0;
    public Image status1;
    public Image status2;
    private int status = -1;
    /// <summary>
    /// Every light change sets this flag and also moves the slider. The next snapGear call then
    /// skips its gear request once and clears the flag.
    /// </summary>
    private bool ignoreGear;

    public override void aircraftOnScene() {
        InvokeRepeating("gearStatus", 1f, 1f);
    }

    public void snapGear() {

        if (!TGAircraft.aircraft.aircraftInfo.haveGear) {
            HUDTip.setText("This is a fixed gear");
            gearSlider.value = 0;
            return;
        }

        if (TGAircraft.aircraft.wheelsManager.isGrounded()) {
            gearSlider.value = 0;
            return;
        }

        bool gearSettled = false;
        if (TGAircraft.aircraft.gearManager.GEAR_STATE == GearManager.GEAR_UP) {
            gearSettled = true;
        } else if (TGAircraft.aircraft.gearManager.GEAR_STATE == GearManager.GEAR_DOWN) {
            gearSettled = true;
        }

        if (gearSettled && !ignoreGear) {
            TGAircraft.aircraft.gearManager.tryingToSetGear();
        }

        // Values up to 0.5 snap to 0 and higher values to 1, after any gear request.
        gearSlider.value = gearSlider.value <= 0.5f ? 0 : 1;
        ignoreGear = false;
    }

    public void closeInstantly() {
        gearSlider.value = 0f;
        TGAircraft.aircraft.gearManager.closeInstantly();
    }

    public void gearStatus() {
        // status starts at -1, so the first poll treats the current state as a change unless
        // GEAR_STATE is itself -1.
        if (status != TGAircraft.aircraft.gearManager.GEAR_STATE) {
            status = TGAircraft.aircraft.gearManager.GEAR_STATE;
            if (TGAircraft.aircraft.gearManager.GEAR_STATE == GearManager.GEAR_UP) {
                Invoke("turnStatus0RED", Random.Range(0.1f, 1.5f));
                Invoke("turnStatus1RED", Random.Range(0.1f, 1f));
                Invoke("turnStatus2RED", Random.Range(0.1f, 1f));
            } else if (TGAircraft.aircraft.gearManager.GEAR_STATE == GearManager.GEAR_DOWN) {
                Invoke("turnStatus0GREEN", Random.Range(0.1f, 1f));
                Invoke("turnStatus1GREEN", Random.Range(0.1f, 1f));
                Invoke("turnStatus2GREEN", Random.Range(0.1f, 1f));
            }
        }
    }

    private void turnStatus0RED() {
        status0.color = Color.red;
        gearSlider.value = 1f;
        ignoreGear = true;
    }

    private void turnStatus1RED() {
        status1.color = Color.red;
        gearSlider.value = 1f;
        ignoreGear = true;
    }

    private void turnStatus2RED() {
        status2.color = Color.red;
        gearSlider.value = 1f;
        ignoreGear = true;
    }

    private void turnStatus0GREEN() {
        status0.color = Color.green;
        gearSlider.value = 0f;
        ignoreGear = true;
    }

    private void turnStatus1GREEN() {
        status1.color = Color.green;
        gearSlider.value = 0f;
        ignoreGear = true;
    }

    private void turnStatus2GREEN() {
        status2.color = Color.green;
        gearSlider.value = 0f;
        ignoreGear = true;
    }

}
