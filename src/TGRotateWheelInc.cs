/*
 * Below 10 units of altitude, tilts this wheel about local x as it drops away from the height
 * recorded while grounded. The tilt reaches -35 degrees at 1.5 units of extension.
 */
using UnityEngine;

public class TGRotateWheelInc : MonoBehaviour
{

    public TGGearSusp gearSusp;
    private Vector3 desloc;
    private float minY,angle=-35, altitudeMax = 1.5f;
    void Update()
    {
        if (TGAircraftFacade.altimeterAltitude<10)
        {

            if (gearSusp.wheels[0].isGrounded)
            {
                minY = transform.position.y;
                desloc = transform.localEulerAngles;
                desloc.x = 0;
                transform.localEulerAngles = desloc;
            }
            else
            {
                // Being 0.75 below the grounded height gives -17.5 degrees; being above it clamps
                // the tilt to 0.
                var delHeight = transform.position.y - minY;
                delHeight = delHeight >= altitudeMax ? altitudeMax : delHeight;
                var deltragular = delHeight * angle / altitudeMax;
                desloc = transform.localEulerAngles;
                desloc.x = deltragular;
                desloc.x = desloc.x >= 0 ? 0 : desloc.x;
                transform.localEulerAngles = desloc;
            }


        }
    }
}
