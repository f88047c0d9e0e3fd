using UnityEngine;

/// <summary>
/// Base of the scripts that depend on the aircraft: once the aircraft is on the scene, its facade calls
/// aircraftOnScene on each of them and then confirmStarted.
/// </summary>
public class TGAircraftDependency : MonoBehaviour
{
    [HideInInspector]
    public bool aircraftStarted;

    public virtual void aircraftOnScene()
    {
    }

    public void confirmStarted()
    {
        aircraftStarted = true;
    }
}
