/*
 * Drives the landing-gear animation for the current aircraft as a small state machine.
 * aircraftOnScene must run first, to find the Animation and start in GEAR_DOWN. A request from
 * tryingToSetGear is picked up by LateUpdate, which plays the clip forwards to raise or backwards
 * to lower, sets a transition state and blocks further requests. Unblock, scheduled for when the
 * clip ends, settles the final state and switches the wheel manager, front light and main wheels
 * to match.
 */
using UnityEngine;

public class GearManager : TGAircraftDependency {

    public AudioSource gearSound;
    public AudioSource gearSoundEnd;

    public int GEAR_STATE;
    private bool changeState;
    public bool animating;
    private Animation animAircraft;
    /// <summary>
    /// False while the gear is down; LateUpdate flips it on each toggle and gives the aircraft's
    /// gearDown its opposite.
    /// </summary>
    private bool gearDown = false;
    public string animationName;

    public TGLight farolFront;

    public static int GEAR_DOWN = 1;
    public static int GEAR_UP = 2;
    public static int GEAR_DOWN_TO_UP = 3;
    public static int GEAR_UP_TO_DOWN = 4;

    public float speed = 0.1f;

    public override void aircraftOnScene() {
        animAircraft = GetComponentInChildren<Animation>();
        GEAR_STATE = GEAR_DOWN;
        gearDown = false;
        TGAircraft.aircraft.gearDown = true;
    }

    public bool isBlocked() {
        return animating;
    }


    /// <summary>
    /// Set by tryingToSetGear and cleared one second later by cancelGPressed, so a request counts
    /// only if LateUpdate sees it while unblocked within that second.
    /// </summary>
    private bool gKeyPressed = false;

    public void tryingToSetGear() {
        gKeyPressed = true;

        Invoke("cancelGPressed", 1f);
    }

    private void cancelGPressed() {
        gKeyPressed = false;
    }

    public void closeInstantly() {
        gearDown = true;
        TGAircraft.aircraft.gearDown = false;

        animAircraft[animationName].normalizedTime = 1f;
        animAircraft[animationName].speed = -speed;

        animAircraft.Play(animationName);

        GEAR_STATE = GEAR_UP;
        TGAircraft.aircraft.wheelsManager.setGearState(false);

        if(TGAircraft.aircraft.aircraftInfo.aircraftType != TGAircraftBuilder.AircraftPadrao.WW2)
            farolFront.turnLightOnOff(false);

        TGAircraft.aircraft.mainWheels.gameObject.SetActive(false);
    }

    void LateUpdate() {
        // Requests are ignored while animating, so a press made during a transition is lost unless
        // it is still pending when the block lifts.
        if ((gKeyPressed && !animating) || (changeState && !animating)) {
            if (gearDown) {
                animAircraft[animationName].normalizedTime = 1f;
                animAircraft[animationName].speed = -speed;

                GEAR_STATE = GEAR_UP_TO_DOWN;
            } else {
                animAircraft[animationName].normalizedTime = 0f;
                animAircraft[animationName].speed = speed; 

                GEAR_STATE = GEAR_DOWN_TO_UP;
            }

            gearSound.volume = 2;
            gearSound.Play();
            animating = true;
            gearDown = !gearDown;
            changeState = false;

            TGAircraft.aircraft.gearDown = !gearDown;
            animAircraft.Play(animationName);

            // At speed 0.1 the clip plays ten times slower, so a 2-second clip keeps the gear
            // blocked for 20 seconds.
            Invoke("Unblock", animAircraft[animationName].length / speed);
        } else {
            changeState = false;
        }
    }

    public void Unblock()
    {
        animating = false;
        gearSoundEnd.Play();

        if (GEAR_STATE == GEAR_UP_TO_DOWN) {
            GEAR_STATE = GEAR_DOWN;
            TGAircraft.aircraft.wheelsManager.setGearState(true);

            if (TGAircraft.aircraft.aircraftInfo.aircraftType != TGAircraftBuilder.AircraftPadrao.WW2)
                farolFront.turnLightOnOff(true);

            TGAircraft.aircraft.mainWheels.gameObject.SetActive(true);
        }
        else if (GEAR_STATE == GEAR_DOWN_TO_UP)
        {
            GEAR_STATE = GEAR_UP;
            TGAircraft.aircraft.wheelsManager.setGearState(false);

            if (TGAircraft.aircraft.aircraftInfo.aircraftType != TGAircraftBuilder.AircraftPadrao.WW2)
                farolFront.turnLightOnOff(false);

            TGAircraft.aircraft.mainWheels.gameObject.SetActive(false);
        }
    }

    public void ForceGearDown()
    {
        // Plays the clip backwards at a hundred times the normal speed, snapping the gear to its
        // lowered pose almost at once.
        CancelInvoke("Unblock");
        animAircraft[animationName].speed = -speed * 100;
        animAircraft.Play(animationName);

        gearDown = false;
        animating = false;
        changeState = false;
        TGAircraft.aircraft.gearDown = true;

        GEAR_STATE = GEAR_DOWN;
        TGAircraft.aircraft.wheelsManager.setGearState(true);
    }

}
