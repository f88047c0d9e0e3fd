/*
 * Turns a slider past 0.4 into wheel braking, also setting the spoiler when the aircraft has one
 * and otherwise showing a brakes tip.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HUDSpoiler : MonoBehaviour {
    public Slider slider;

    public void changeValue() {
        bool brake = slider.value > 0.4f;
        TGAircraftFacade.tiresBrake = brake;
        if (TGAircraft.aircraft.aircraftInfo.haveSpoiler == false) {
            HUDTip.setText(brake ? "Brakes On" : "Brakes Off");
        } else {
            TGAircraftFacade.setSpoiler(brake);
        }
    }
    
}
