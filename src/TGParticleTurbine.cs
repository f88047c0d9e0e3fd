/*
 * Each frame, moves one particle emitter to each turbine position in turn and emits two particles
 * there, so a single system serves all turbines. Every tenth frame, the start size follows
 * throttle times maxSize and never drops below 1. Start collects the turbine transforms. For
 * Cessna or WW2 aircraft types, it destroys the emitter and disables this script.
 */
using UnityEngine;

public class TGParticleTurbine : MonoBehaviour
{
    public ParticleSystem emiter;
    int ctd = 0;
    Transform emiterTransform;
    Transform[] turbines;
    /// <summary>
    /// Replaced in Start by aircraft size over 25, so a size of 50 gives 2.
    /// </summary>
    private float maxSize = 3;
    void Start()
    {
        var vetParticleEmitter = TGAircraft.aircraft.aircraftCreator.lstTurbinesVetor;
        turbines = new Transform[vetParticleEmitter.Length];
        emiterTransform = emiter.transform;
        for (int i = 0; i < turbines.Length; i++)
        {
            turbines[i] = vetParticleEmitter[i].transform;
        }
        maxSize = TGAircraft.aircraft.aircraftInfo.aircraftSize / 25;
        if (TGAircraft.aircraft.aircraftInfo.aircraftType == TGAircraftBuilder.AircraftPadrao.Cessna || TGAircraft.aircraft.aircraftInfo.aircraftType == TGAircraftBuilder.AircraftPadrao.WW2)
        {
            Destroy(emiter);
            enabled = false;
        }
    }

    void Update()
    {
        if (TGAircraft.aircraft == null)
        {
            return;
        }
        if (emiter == null)
        {
            return;
        }
        ctd++;
        for (int i = 0; i < turbines.Length; i++)
        {
            var vetor = turbines[i].position;
            // Non-finite coordinates send that emission to the world origin.
            if (float.IsNaN(vetor.x) || float.IsInfinity(vetor.x)) vetor = Vector3.zero;
            if (float.IsNaN(vetor.y) || float.IsInfinity(vetor.y)) vetor = Vector3.zero;
            if (float.IsNaN(vetor.z) || float.IsInfinity(vetor.z)) vetor = Vector3.zero;
            emiterTransform.position = vetor;
            emiter.Emit(2);
        }
        if (ctd % 10 == 0)
        {
            var throttle = TGAircraftFacade.throttle;
            if (emiter!=null)
            {
                var size = throttle * maxSize;
                // Throttle 0.5 with maxSize 3 gives 1.5; anything under 1 becomes 1.
                size = size <= 1 ? 1 : size;
                ParticleSystem.MainModule mainModule = emiter.main;
                mainModule.startSize = new ParticleSystem.MinMaxCurve(size);
            }
        }
    }
}
