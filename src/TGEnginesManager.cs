/*
 * Drives the engine and wind sounds each physics step. Two engine layers take volume and pitch
 * from slowly tracking copies of the throttle, shaped by where the camera sits around the aircraft
 * and by the share of engines running. Start builds a pointer at the center of mass and caches the
 * three audio sources and the game camera. FixedUpdate turns the pointer toward the camera to get
 * ListenerAngle, recounts running engines every five seconds, then calls volumeControl. While
 * isAicraftDestroyed is set, both engine layers instead stay at 0.05.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

// engines manager
public class TGEnginesManager:MonoBehaviour
{

    public TGTurbineManager[] engines;
    private AudioSource audioState1, audioState2, audioWind;
    public GameObject cameras; //referencia para a camera que contem o script de mouse do aviao
    private Transform cameraPosition;     //usado para calcular o angulo entre a camera e o sistema de audio
    [HideInInspector]
    public float ListenerAngle;
    private Transform pointer;
    private bool canUpdateVolume; //controla o tempo em que puxa o angulo


    public float forcePower;

    private float rateStage1, rateStage2;//variaveis para adicionar ao volume os efeitos do motor ao acelerar =)
    public float volumeDuringStart;
    [HideInInspector]
    public float volumeDivisorMinimo=1;
    public float volumeDivisorMotorLigado=1;
    /// <summary>
    /// Fraction of engines running, refreshed every five seconds; engineOnMultiplier eases toward
    /// it.
    /// </summary>
    private float engineOnMultiplierHasToBe = 1;


    private float contadorMotoresLigados;
    public float engineOnMultiplier = 1;

    public bool isAicraftDestroyed;

    // Use this for initialization
    void Start()
    {
        TGAircraftCreator aircraftCreator = TGAircraft.aircraft.aircraftCreator;
        GameObject pointeraux = new GameObject("pointer");
        pointer = pointeraux.transform;
        // Parented first to the center of mass to take its position, then to the aircraft so its
        // local yaw is measured in the aircraft's frame.
        pointer.parent = TGAircraft.aircraft.centerOfMass.transform;
        pointer.transform.localPosition = Vector3.zero;
        pointer.parent = TGAircraft.aircraftTransform;
        audioState1 = aircraftCreator.soundStage1.GetComponent<AudioSource>();
        audioState2 = aircraftCreator.soundStage2.GetComponent<AudioSource>();
        audioWind = aircraftCreator.soundWindSounds.GetComponent<AudioSource>();
        audioWind.Play();
        audioState1.Play();
        audioState2.Play();
        var gameCamera = cameras.GetComponentInChildren<TGGameCamera>();
        // cameraPosition stays unset if no TGGameCamera with a Camera is found under cameras.
        if (gameCamera)
        {
            var camera = gameCamera.GetComponent<Camera>();
            if (camera)
            {
                cameraPosition = camera.transform;
            }
        }
       
    }

    void FixedUpdate()
    {
        canUpdateVolume = true;



        if (isAicraftDestroyed)
        {
            audioState1.volume = 0.05f;
            audioState2.volume = audioState1.volume;
        }
        else
        {
            if (canUpdateVolume)
            {
                pointer.LookAt(cameraPosition);
                ListenerAngle = pointer.localEulerAngles.y;
            }
            contadorMotoresLigados += Time.deltaTime;

            if (contadorMotoresLigados > 5)
            {
                contadorMotoresLigados = 0;
                int totalMotores = engines.Length;
                int motoresLigados = 0;
                for (int i = 0; i < engines.Length; i++)
                {
                    if (engines[i].isOn)
                    {
                        motoresLigados++;
                        
                    }
                }
                // Float division: 3 of 4 engines running gives 0.75.
                engineOnMultiplierHasToBe = (float)motoresLigados / totalMotores;
            }




            volumeControl();
        }
    }


    void volumeControl()
    {
        float lerpValue = 0.01f;
        // Eases by 0.01 per step and snaps once within 0.02; going from 1 to 0.75 takes about 25
        // steps.
        engineOnMultiplier = engineOnMultiplier < engineOnMultiplierHasToBe ? engineOnMultiplier + lerpValue : engineOnMultiplier - lerpValue;
        engineOnMultiplier = Mathf.Abs(engineOnMultiplierHasToBe - engineOnMultiplier) < lerpValue * 2 ? engineOnMultiplierHasToBe : engineOnMultiplier;

        float stpr1 = 0.001f;//stage1 passo de aceleração
        // rateStage1 follows the throttle at 0.001 per step, while rateStage2 moves more slowly at
        // high throttle, down to 0.0005 at full.
        float stpr2 = 0.001f - TGAircraft.aircraft.ThrottleInput * 0.0005f;
        rateStage1 += TGAircraft.aircraft.ThrottleInput > rateStage1 ? stpr1 : -stpr1;
        rateStage2 += TGAircraft.aircraft.ThrottleInput > rateStage2 ? stpr2 : -stpr2;
        // At a rate of 1, stage 1 plays at volume 1 and pitch 1.2; stage 2 also reaches volume 1
        // and pitch 1.2.
        float oVolS1 = 0.5f + (rateStage1) * 0.5f, pitchStage1 = 0.6f + (rateStage1) * 0.6f;

        float oVolS2 = rateStage2, pitchStage2 = 0.5f + ((rateStage2) * 0.7f);
        // Cockpit and passenger cameras lower the pitch by 10 and 20 percent.
        audioState1.pitch = TGGameCamera.isCameraCockpit || TGGameCamera.isCameraPassanger ? pitchStage1 * 0.9f : pitchStage1;
        audioState2.pitch = TGGameCamera.isCameraCockpit || TGGameCamera.isCameraPassanger ? pitchStage2 * 0.8f : pitchStage2;
        // vmod ends at 0.5 with the camera at the nose or tail and 0 abeam; an angle of 45 gives
        // 0.25. arrierefrente is true for angles 90 up to 270, the rear half.
        float vmod = ListenerAngle + 90;
        vmod = vmod >= 360 ? vmod - 360 : vmod;
        bool arrierefrente = vmod >= 180 && vmod <= 360;
        vmod = arrierefrente ? (vmod - 180) / 180 : vmod / 180;
        vmod = vmod >= 0.5f ? 1f - vmod : vmod;
        // In front, stage 1 loses vmod * 2, up to 1, and is floored at 0.2; behind, stage 2 loses
        // up to 0.5.
        oVolS1 = arrierefrente ? oVolS1 : oVolS1 - (vmod * 2);
        oVolS2 = arrierefrente ? oVolS2 - 1f * vmod : oVolS2;
        oVolS1 = oVolS1 <= 0.2f ? 0.2f : oVolS1;

        audioState1.volume = oVolS1;
        audioState2.volume = oVolS2;

        audioState1.volume = audioState1.volume <= 0 ? 0 : audioState1.volume >= 1 ? 1 : audioState1.volume;
        audioState2.volume = audioState2.volume <= 0 ? 0 : audioState2.volume >= 1 ? 1 : audioState2.volume;

        // Volumes are clamped to 0..1 before being scaled by the share of running engines.
        audioState1.volume *= engineOnMultiplier;
        audioState2.volume *= engineOnMultiplier;

        oVolS1 = audioState1.volume;
        oVolS2 = audioState2.volume;

        // Wind rises with IAS, reaching full at 60, and is reduced by the louder engine layer to
        // at most 0.2.
        float volWind = TGAircraft.aircraft.IAS / 60f;
        volWind = volWind <= 0 ? 0 : volWind >= 1 ? 1 : volWind;
        float oVolMax = oVolS1 > oVolS2 ? oVolS1 : oVolS2;
        audioWind.volume = volWind * (1 - oVolMax) * 0.2f;

        // After a wreck, all three sources drop to a tenth.
        if (TGAircraft.aircraft != null && TGAircraft.aircraft.destroyAircraft != null && TGAircraft.aircraft.destroyAircraft.isAirplaneDead)
        {
            audioState1.volume = oVolS1 * 0.1f;
            audioState2.volume = oVolS2 * 0.1f;
            audioWind.volume= audioWind.volume*0.1f;
        }

    }

    

}
