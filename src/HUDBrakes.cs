/*
 * Toggle button that sets the facade's tire brake from its enabled state. It labels itself BRAKES,
 * with ON on a second line while enabled.
 */
using UnityEngine;

public class HUDBrakes : HUDButtonToggle {

    public override void onEnable() {

    }

    public override void onDisable() {
        valueText.text = "BRAKES";
        TGAircraftFacade.tiresBrake = false;

    }

    public override void changeValue() {
        valueText.text = "BRAKES" + System.Environment.NewLine + (isEnable ? "ON" : string.Empty);
        TGAircraftFacade.tiresBrake = isEnable;
    }


}
