/*
 * Shows sparkles where the aircraft scrapes. After enough scraping it wrecks the aircraft with
 * flame, looping explosion sound, repeated explosions, a failed mission and a camera switch.
 * updateSparkePosition is the entry point: it builds a pool of five sparkles on first use, moves
 * one to the contact and counts contacts in ctdDestroy. Two repeating invokes, started with the
 * pool, hide stale sparkles and check once a second for more than 200 contacts. ReviveAirplane
 * resets the counters and restarts those invokes.
 */
using System;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class TGDestroyAircraft : MonoBehaviour
{
    public GameObject explosionPrefab, flamePrefab,sparclePrefab;
    private Transform[] sparkeTransform;
    private TGSparkle[] sparcles;
    private bool[] isShowned;
    /// <summary>
    /// Ticks since each sparkle was last placed; reset by updateSparkePosition and advanced every
    /// 0.1 s.
    /// </summary>
    private int[] ctdSparke;
    /// <summary>
    /// qtde is the pool size; ctdDestroy counts sparkle placements toward the 200 that wreck the
    /// aircraft.
    /// </summary>
    private int qtde = 5,ctdDestroy;
    public bool isAirplaneDead=false;

    /// <summary>
    /// Parts where explosions can appear; a part is used only if it has a MeshFilter.
    /// </summary>
    public Transform[] colliders;
    private MeshFilter[] meshFilters;
    private GameObject flame;
    private int previousCamIndex;

    // Use this for initialization
    void Start()
    {

        meshFilters = new MeshFilter[colliders.Length];
        for (int i = 0; i < colliders.Length; i++)
        {
            meshFilters[i] = colliders[i].GetComponent<MeshFilter>();
        }
    }

    void updateSparkeVisibility()
    {
        for (var i = 0; i < sparkeTransform.Length; i++)
        {
            // A sparkle not moved for two ticks, about 0.2 s, is hidden and its sound stopped.
            if (ctdSparke[i]>1)
            {
                showSparke(i,false);
            }
            ctdSparke[i]++;
        }
    }

    public void createSparke()
    {
        // Builds the pool only once, with the null array marking it unbuilt, so every public
        // method can call this first.
        if (sparkeTransform==null)
        {
            sparkeTransform = new Transform[qtde];
            sparcles = new TGSparkle[qtde];
            isShowned=new bool[qtde];
            ctdSparke=new int[qtde];
            // Particle speed, count and size scale with aircraft size over 74, clamped to 0.1..1;
            // size 37 gives 0.5, and aircraft under 20 get 0.01.
            var aircraftFactor = TGStaticsAndTools.clamp(TGAircraft.aircraft.aircraftInfo.aircraftSize / 74, 0.1f, 1);
            aircraftFactor = TGAircraft.aircraft.aircraftInfo.aircraftSize < 20 ? 0.01f : aircraftFactor;

            for (var i = 0; i < qtde; i++)
            {
                var go = Instantiate(sparclePrefab);
                sparkeTransform[i]=go.transform;
                sparcles[i] = go.GetComponent<TGSparkle>();
                TGParticleSystemExtension.SetStartSpeed(sparcles[i].sparklePoint, sparcles[i].sparklePoint.main.startSpeed.constant*aircraftFactor);
                TGParticleSystemExtension.SetMaxParticles(sparcles[i].sparklePoint, (int)(sparcles[i].sparklePoint.main.maxParticles * aircraftFactor));
                TGParticleSystemExtension.SetStartSpeed(sparcles[i].sparkleTail, sparcles[i].sparkleTail.main.startSpeed.constant*aircraftFactor);
                TGParticleSystemExtension.SetEmissionSize(sparcles[i].sparkleTail, sparcles[i].sparkleTail.main.startSize.constant * aircraftFactor);
                isShowned[i] = false;
                ctdSparke[i] = 0;
            }
            // The timers start only when the pool is built, so nothing runs before the first
            // contact.
            InvokeRepeating("updateSparkeVisibility", 0.1f, 0.1f);
            InvokeRepeating("checkAircraftDestroyed", 1f, 1);
        }
    }

    private void checkAircraftDestroyed()
    {
        // Wrecks only once per life: isAirplaneDead blocks repeats until ReviveAirplane clears it.
        if (ctdDestroy>200 && !isAirplaneDead )
        {
            // Saved so the revive can return to this camera.
            previousCamIndex = TGAircraft.aircraft.cameraManager.previousCamera;
            isAirplaneDead = true;
            var sExplode = TGAircraft.aircraft.aircraftCreator.soundExplosion.GetComponent<AudioSource>();
            sExplode.loop= true;
            sExplode.volume = 1;
            sExplode.Play();
             

            flame =  TGStaticsAndTools.InstantiateAtZero(flamePrefab, transform);
            // The flame is parented here but placed at a random turbine and turned to face
            // backwards.
            flame.transform.position = TGAircraft.aircraft.aircraftCreator.lstTurbinesVetor[Random.Range(0,TGAircraft.aircraft.aircraftCreator.lstTurbinesVetor.Length)].transform.position;
            flame.transform.localEulerAngles=new Vector3(0,-180,0);
            
            TGAircraftFacade.setMissionFailed();
            TGAircraft.aircraft.cameraManager.setMainCameraToCameraIndex(5,false);
            // Tries an explosion every 2 seconds until the revive cancels it.
            InvokeRepeating("createExplosions", 0.1f,2);
        }
    }

    private void createExplosions()
    {
        // Picks a random part and places the explosion at a random vertex of its mesh, converted
        // to world space; a part without a MeshFilter yields nothing that round.
        var id = Random.Range(0, colliders.Length);
        if (meshFilters[id] != null)
        {
            var explosion = TGStaticsAndTools.InstantiateAtZero(explosionPrefab, colliders[id]);
            explosion.transform.position = colliders[id].TransformPoint(meshFilters[id].sharedMesh.vertices[Random.Range(0, meshFilters[id].sharedMesh.vertices.Length)]);
        }
    }

    public void updateSparkePosition(int indice, Vector3 position, bool show)
    {
        createSparke();

        // Indices past the pool are ignored and not counted.
        if (indice>=qtde)
        {
            return;
        }
        // After the wreck, contacts only hide their sparkle and no longer count.
        if (isAirplaneDead)
        {
            showSparke(indice,false);
            return;
        }
        // While isShowned[indice] is false, each contact calls showSparke, which activates the
        // sparkle and starts its sound only if it is not already playing.
        if (!isShowned[indice])
        {
            showSparke(indice, show);
        }
        ctdSparke[indice] = 0;
        sparkeTransform[indice].position = position;
        // The sparkle takes only the aircraft's yaw, and its collision quad sits at the shadow
        // altitude.
        sparkeTransform[indice].eulerAngles = new Vector3(0, TGAircraft.aircraftTransform.eulerAngles.y,0);
        sparcles[indice].colisionQuad.position = new Vector3(0, ShadowManager.altitudeShadow, 0);
        ctdDestroy++;
    }

    public void showSparke(int indice, bool show)
    {
        createSparke();

        sparkeTransform[indice].gameObject.SetActive(show);
        if (show)
        {
            if (!sparcles[indice].audioSource.isPlaying)
            {
                sparcles[indice].audioSource.Play();
                // Pitch is randomised on each start, from 0.6 to 1.59.
                sparcles[indice].audioSource.pitch = 0.6f+Random.Range(0,100)/100f;
            }
        }
        else
        {
            sparcles[indice].audioSource.Stop();
        }

    }

    /// <summary>
    /// Does nothing unless the aircraft is wrecked.
    /// </summary>
    public void ReviveAirplane()
    {
        if (!isAirplaneDead)
        {
            return;
        }
        // Unpauses and sets the simulation-rate label and value back to 1x.
        BrilaNia.PauseGame(false);
        TGAircraftFacade.hudControls.simulationTime.GetComponent<HUDSimulationRate>().texto.text = "1 x";
        TGAircraftFacade.hudControls.simulationTime.GetComponent<HUDSimulationRate>().time = 1f;
        ctdDestroy = 0;
        isAirplaneDead = false;

        var position = TGAircraft.aircraftTransform.position;
        var eulerAngles = TGAircraft.aircraftTransform.eulerAngles;
        // Respawns at the same x, z and heading, at height 500 with wings and nose level, and with
        // physics re-enabled.
        position.y = 500;
        eulerAngles.x = 0;
        eulerAngles.z = 0;
        TGAircraft.aircraftTransform.position=position;
        TGAircraft.aircraftTransform.eulerAngles=eulerAngles;
        TGAircraft.aircraft.myBody.isKinematic = false;
        for (var i = 0; i < sparkeTransform.Length; i++)
        {
            sparkeTransform[i].gameObject.SetActive(false);
        }
        for (var i = 0; i < isShowned.Length; i++)
        {
            isShowned[i] = false;
        }
        for (var i = 0; i < ctdSparke.Length; i++)
        {
            ctdSparke[i] = 0;
        }

        var sExplode = TGAircraft.aircraft.aircraftCreator.soundExplosion.GetComponent<AudioSource>();
        sExplode.loop = false;
        sExplode.volume = 0;
        sExplode.Stop();
        Destroy(flame);
        TGAircraft.aircraft.cameraManager.setMainCameraToCameraIndex(previousCamIndex, false);
        // All three invokes are cancelled and the two monitoring ones restarted, so the explosion
        // loop stops and both timers begin again from their initial delays.
        CancelInvoke("createExplosions");
        CancelInvoke("updateSparkeVisibility");
        CancelInvoke("checkAircraftDestroyed");
        InvokeRepeating("updateSparkeVisibility", 0.1f, 0.1f);
        InvokeRepeating("checkAircraftDestroyed", 1f, 1);
        TGAircraftFacade.hudControls.HudCompletedMission.SetActive(false);
        var hudReferenceToDisables=FindObjectOfType<HUDReferenceToDisables>();
        // Sets the HUD throttle slider to full, then adds an FSAccelerateAirplane component to the
        // aircraft.
        hudReferenceToDisables.hudThrottle.GetComponent<Slider>().value = 1;
        TGAircraft.aircraft.gameObject.AddComponent<FSAccelerateAirplane>();
    }
}
