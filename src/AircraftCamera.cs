/*
 * Base for aircraft camera modes: init runs when the aircraft reaches the scene, and alreadyInited
 * returns false only on its first call.
 */
using UnityEngine;

public abstract class AircraftCamera : TGAircraftDependency
{
    [HideInInspector]
    private bool inited = false;
    public int index;

    public abstract void init();
    public abstract void enable();
    public abstract void disable();


    public override void aircraftOnScene()
    { init(); }

    public bool alreadyInited()
    {
        bool isInited = inited;
        inited = true;
        return isInited;
    }
}
