/*
 * Sets a particle system's start size, start speed, particle limit and emission rate, and reads
 * the emission rate back. Each setter copies a module into a local and assigns its property there.
 */
using UnityEngine;

/// <summary>
/// Shortcuts to a particle system's start size, start speed, particle limit and emission rate.
/// </summary>
public static class TGParticleSystemExtension
{
    public static void SetEmissionSize(ParticleSystem particleSystem, float size)
    {
        // The module struct is a handle, so setting a property on this local copy still changes
        // the particle system.
        ParticleSystem.MainModule main = particleSystem.main;
        main.startSize = size;
    }

    public static void SetStartSpeed(ParticleSystem particleSystem, float speed)
    {
        ParticleSystem.MainModule main = particleSystem.main;
        main.startSpeed = speed;
    }

    public static void SetMaxParticles(ParticleSystem particleSystem, int maxParticles)
    {
        ParticleSystem.MainModule main = particleSystem.main;
        main.maxParticles = maxParticles;
    }

    public static float GetEmissionRate(this ParticleSystem particleSystem)
    {
        return particleSystem.emission.rateOverTime.constant;
    }

    public static void SetEmissionRate(this ParticleSystem particleSystem, float rate)
    {
        ParticleSystem.EmissionModule emission = particleSystem.emission;
        // The float converts to a constant rate, replacing any curve set before.
        emission.rateOverTime = rate;
    }
}
