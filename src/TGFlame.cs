/*
 * Scales a flame particle system to the aircraft in Start: size 10 and speed 30, each multiplied
 * by aircraft size over 74, clamped to 0.1..1.
 */
using UnityEngine;

public class TGFlame : MonoBehaviour
{

    public ParticleSystem flameParticle;
    // Use this for initialization
    void Start()
    {
        var aircraftFactor = TGStaticsAndTools.clamp(TGAircraft.aircraft.aircraftInfo.aircraftSize / 74, 0.1f, 1);
        TGParticleSystemExtension.SetEmissionSize(flameParticle, 10*aircraftFactor);
        TGParticleSystemExtension.SetStartSpeed(flameParticle, 30*aircraftFactor);
    }
}
