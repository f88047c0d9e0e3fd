/*
 * Each frame while engaged, steers the aircraft toward the target airspeed, heading and altitude
 * held in the auto fields. It sets throttle, aileron and elevator inputs through TGAircraftFacade,
 * and it also nudges the rigidbody velocity and writes the transform's position and Euler angles
 * directly. Speed, heading and altitude are handled in that order. Heading and pitch changes build
 * up in one Euler-angle vector that is applied once at the end. The update methods only store new
 * targets, which Update reads on the next frame.
 */
using UnityEngine;

public class TGAutoPilot:MonoBehaviour
{
    public bool autoPilotOn;
    public float autoSpeed;
    public float autoHeading;
    /// <summary>
    /// Set only through the update methods; it scales the per-frame climb or descent step in
    /// Update.
    /// </summary>
    private float autoVerticalSpeed;
    public float autoAltitude;
    /// <summary>
    /// Per-frame velocity change along the nose: -0.01, 0.01, or 0 inside the 1-unit dead band.
    /// </summary>
    private float newSpeed;
    public Vector3 autoInput=Vector3.zero;
    void Start()
    {
        // Start needs TGAircraft.aircraft to exist already, unlike Update, which checks for null.
        TGAircraft.aircraft.myBody.velocity = new Vector3(0, 0, 1);
    }
    void Update()
    {
        if (!autoPilotOn || TGAircraft.aircraft == null)
        {
            return;
        }
        //ajuste da aceleração
        if (TGAircraft.aircraft.IAS > autoSpeed)
        {
            // Above the target the throttle goes to zero and 0.01 of forward velocity is shed per
            // frame.
            newSpeed = -0.01f;
            TGAircraftFacade.changeThrottle(0);

        }
        else
        {
            newSpeed = 0.01f;
            TGAircraftFacade.changeThrottle(1);

        }
        // Dead band: within 1 unit of the target, such as IAS 249.5 against 250, no velocity is
        // added, but the throttle set above stays.
        newSpeed = Mathf.Abs(TGAircraft.aircraft.IAS - autoSpeed) <= 1 ? 0 : newSpeed;
        TGAircraft.aircraft.myBody.velocity += TGAircraft.aircraftTransform.forward * newSpeed;

        //procurar o heading
        float dir = 1, oppDir = 0, nearDir = 0;
        // oppDir is the turn that increases yaw to reach the target, and nearDir is its complement
        // around 360. For yaw 350 and target 10, nearDir is 340 and oppDir is 20, so yaw increases
        // through 360.
        if (autoHeading > TGAircraft.aircraftTransform.eulerAngles.y)
        {
            oppDir = autoHeading - TGAircraft.aircraftTransform.eulerAngles.y;
            nearDir = 360 - oppDir;
        }
        else
        {
            nearDir = TGAircraft.aircraftTransform.eulerAngles.y - autoHeading;
            oppDir = 360 - nearDir;
        }
        Vector3 mydir = TGAircraft.aircraftTransform.eulerAngles;
        const float angspd = 0.1f;
        // ddir is the raw yaw difference. For banking it is capped at 30 degrees, so the aileron
        // input is at most 30 / 60 = 0.5; a 12-degree difference gives 0.2.
        float ddir = Mathf.Abs(mydir.y - autoHeading);
        float rotadir = ddir >= 30 ? 30 : ddir;
        float autoinput = rotadir / 60;
        // Roll is moved from Unity's 0..360 range to -180..180 so the signed comparisons below
        // work.
        mydir.z=mydir.z > 180 ? mydir.z - 360 : mydir.z;
        autoinput = autoinput > 1 ? 1 : autoinput;
        // Turning by increasing yaw: positive aileron, and roll eases by 0.1 per frame toward
        // -rotadir, holding once it is within 0.2 of it.
        if (oppDir < nearDir)
        {
            TGAircraftFacade.setAileronInput(autoinput);
            mydir.z = Mathf.Abs(mydir.z + rotadir) < 2 * angspd ? mydir.z : mydir.z < -rotadir ? mydir.z + angspd : mydir.z - angspd;
            dir = angspd;
        }
        else
        {
            // Turning by decreasing yaw: negative aileron, and roll eases toward +rotadir in the
            // same way.
            TGAircraftFacade.setAileronInput(-autoinput);
            mydir.z = Mathf.Abs(mydir.z - rotadir) < 2 * angspd ? mydir.z : mydir.z < rotadir ? mydir.z + angspd : mydir.z - angspd;
            dir = -angspd;
        }
        // Yaw moves 0.1 degree per frame until the raw difference is under 1 degree.
        mydir.y = Mathf.Abs(ddir) < 1 ? mydir.y : mydir.y + dir;


        //procurar a altitude
        float angcursoVA = 0.1f;
        // deltav is the altitude error, and dalt is the elevator input, reaching 1 at 100 units or
        // more; 40 units off gives 0.4.
        float deltav = Mathf.Abs(TGAircraftFacade.altimeterAltitude - autoAltitude);
        float dalt = deltav / 100;
        dalt = dalt > 1 ? 1 : dalt;
        // Pitch is moved to -180..180 for the same signed comparisons as roll.
        mydir.x = mydir.x > 180 ? mydir.x - 360 : mydir.x;
        // The vertical step per frame grows with autoVerticalSpeed and scales with frame time;
        // 1000 gives (2.5 + 5) * deltaTime.
        float alaceleracao = (2.5f + autoVerticalSpeed / 200) * Time.deltaTime;
        if (TGAircraftFacade.altimeterAltitude < autoAltitude)
        {
            angcursoVA = alaceleracao;
        }
        else
        {
            dalt = -dalt;
            angcursoVA = -alaceleracao;
        }
        TGAircraftFacade.setTrim(0);
        TGAircraftFacade.setElevatorInput(dalt);
        const float animspeed = 0.008f;
        // Target pitch is -15 degrees times dalt, so a climb tilts the nose up, since negative x
        // is nose-up in Unity. Pitch eases toward it by 0.008 per frame and snaps once within
        // 0.016.
        float nangle = dalt * -15;
        mydir.x = mydir.x < nangle ? mydir.x + animspeed : mydir.x - animspeed;
        mydir.x = Mathf.Abs(mydir.x - nangle) < animspeed * 2 ? nangle : mydir.x;
        // Within 1 unit the height is set exactly to the target; otherwise the transform moves by
        // angcursoVA along its own up axis.
        if (deltav <= 1)
        {
            TGAircraft.aircraftTransform.position = new Vector3(TGAircraft.aircraftTransform.position.x,  autoAltitude, TGAircraft.aircraftTransform.position.z);

        }
        else
        {
            TGAircraft.aircraftTransform.Translate(0, angcursoVA, 0);
        }
        // Yaw, roll and pitch changes gathered in mydir are written back together.
        TGAircraft.aircraftTransform.eulerAngles = mydir;
    }

    /// <summary>
    /// Sets all four targets at once; each method below sets one.
    /// </summary>
    public void updateAircraftPilot( float speed, float altitude, float heading, float verticalSpeed )
    {
        autoSpeed = speed;
        autoHeading = heading;
        autoVerticalSpeed = verticalSpeed;
        autoAltitude = altitude;
    }
    public void updateAutoSpeed(float value)
    {
        autoSpeed=value;
    }
    public void updateAutoAltitude(float value)
    {

        autoAltitude = value;
    }
    public void updateAutoHeading(float value)
    {

        autoHeading = value;
    }
    public void updateAutoVerticalSpeed(float value)
    {

        autoVerticalSpeed = value;
    }


}
