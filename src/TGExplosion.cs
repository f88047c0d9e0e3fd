/*
 * Sizes an explosion's particle systems to the aircraft in Start and destroys the object on its
 * 200th frame.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class TGExplosion : MonoBehaviour
{

    public ParticleSystem fireSmoke;
    public ParticleSystem ring;
    private int ctdDestroy;
    // Use this for initialization
    void Start()
    {
        // Fire and smoke size is 40 times aircraft size over 74, clamped to 0.1..1. The ring size
        // is 1, 2, 3 or 5 for aircraft sizes under 10, under 20, under 50, and 50 or more.
        var aircraftFactor = TGStaticsAndTools.clamp(TGAircraft.aircraft.aircraftInfo.aircraftSize / 74, 0.1f, 1);
        TGParticleSystemExtension.SetEmissionSize(fireSmoke, 40 * aircraftFactor);
        TGParticleSystemExtension.SetEmissionSize(ring, TGAircraft.aircraft.aircraftInfo.aircraftSize < 10 ? 1 : TGAircraft.aircraft.aircraftInfo.aircraftSize < 20 ? 2 : TGAircraft.aircraft.aircraftInfo.aircraftSize < 50 ? 3 : 5);

    }

    // Update is called once per frame
    void Update()
    {
        ctdDestroy ++;
        // Counts frames, not seconds, so the lifetime depends on frame rate.
        if (ctdDestroy == 200) Destroy(gameObject);
    }
}
