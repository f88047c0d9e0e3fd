/*
 * When aircraftOnScene runs, sets the range and step of the four autopilot value buttons. Heading
 * is fixed to 0–359 in steps of 1. Vertical speed, altitude and speed take index 0 of their
 * TGAircraftFacade arrays as the minimum and index 1 as the maximum, and step by 100, 10 and 1.
 */
using UnityEngine;

public class HUDAutoPilotConfiguration : TGAircraftDependency {

    public HUDAutoPilotButtom altitude;
    public HUDAutoPilotButtom speed;
    public HUDAutoPilotButtom heading;
    public HUDAutoPilotButtom verticalSpeed;

    public override void aircraftOnScene() {
        heading.minValue = 0f;
        heading.maxValue = 359f;
        heading.step = 1f;

        verticalSpeed.minValue = TGAircraftFacade.autoPilotMinMaxVerticalSpeed[0];
        verticalSpeed.maxValue = TGAircraftFacade.autoPilotMinMaxVerticalSpeed[1];
        verticalSpeed.step = 100f;

        altitude.minValue = TGAircraftFacade.autoPilotMinMaxAltitude[0];
        altitude.maxValue = TGAircraftFacade.autoPilotMinMaxAltitude[1];
        altitude.step = 10f;

        speed.minValue = TGAircraftFacade.autoPilotMinMaxSpeed[0];
        speed.maxValue = TGAircraftFacade.autoPilotMinMaxSpeed[1];
        speed.step = 1f;

    }

}
