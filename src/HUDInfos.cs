/*
 * Animates an on-screen yoke from the aircraft's control inputs every frame and refreshes the
 * airspeed, altitude and heading labels five times a second. aircraftOnScene must run before
 * Update gets past its null check, because it caches the yoke's starting scale and creates the
 * text buffer.
 */
using UnityEngine;
using TMPro;
using System.Text;

public class HUDInfos : TGAircraftDependency {
    public TextMeshProUGUI airspeed, altitudeAGL, heading;

    public RectTransform yoke;
    Vector3 desloc;
    Vector3 firstScale;
    float count;
    const float maxTime = 0.2f;
    StringBuilder hudText;

    public override void aircraftOnScene() {
        firstScale = yoke.localScale;
        // Capacity and maximum are both 32 characters, so each label's text must stay within that
        // length or appending throws.
        hudText = new StringBuilder(32, 32);
    }

    void Update() {
        if (TGAircraft.aircraft == null) {
            return;
        }

        desloc = yoke.localEulerAngles;
        // Each unit of aileron input rolls the yoke 50 degrees the opposite way.
        desloc.z = -TGAircraftFacade.getAileronInput() * 50f;
        yoke.localEulerAngles = desloc;

        float incX = 0.1f;
        desloc = yoke.localScale;
        // Elevator input grows or shrinks the yoke uniformly from its cached scale, 0.1 per unit
        // of input; e.g. input 1 on a scale of 1 gives 1.1.
        desloc.x = firstScale.x + TGAircraftFacade.getElevatorInput() * incX;
        desloc.y = firstScale.y + TGAircraftFacade.getElevatorInput() * incX;
        desloc.z = firstScale.z + TGAircraftFacade.getElevatorInput() * incX;
        yoke.localScale = desloc;

        desloc = yoke.localEulerAngles;
        desloc.y = TGAircraftFacade.getRudderInput() * 30f;
        yoke.localEulerAngles = desloc;

        // Accumulated time limits text rebuilding to once every 0.2 s.
        count += Time.deltaTime;
        if (count >= maxTime) {
            updateInfos();
            count = 0;
        }
    }


    void updateInfos() {

        hudText.Clear();
        hudText.Append("Speed ");
        hudText.Concat((int)(TGAircraftFacade.IAS * 0.53f));
        hudText.Append(" kts");
        airspeed.SetText(hudText);

        hudText.Clear();
        hudText.Append("Altitude ");
        hudText.Concat((int)(TGAircraftFacade.altimeterAltitude));
        hudText.Append(" ft");
        altitudeAGL.SetText(hudText);

        hudText.Clear();
        hudText.Append("Heading ");
        // Heading is the transform's yaw in degrees, truncated toward zero by the cast.
        hudText.Concat((int)TGAircraftFacade.aircraftTransform.eulerAngles.y);
        hudText.Append("'");
        heading.SetText(hudText);
    }
}
