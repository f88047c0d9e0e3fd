/*
 * Re-renders the sky's reflection probe every updateTime seconds once both the probe and a game
 * camera are found, and once each time the component is enabled; until then Update retries the
 * lookup every frame.
 */
using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// Rendering jobs and scheduling for reflection probes.
/// </summary>
[ExecuteInEditMode]
[RequireComponent(typeof(ReflectionProbe))]
public class TOD_ReflectionProbe : MonoBehaviour
{
    float actualTime = 0;
    public ReflectionProbe probe;
    public TOD_Camera todCamera;
    public Camera mainCamera;
    bool renderEnabled = false;
    public float updateTime = 2;
    void Start()
    {
    }

    void OnEnable()
    {
        UpdateComponents();
        // Renders one cube face per frame, spreading the cost.
        probe.timeSlicingMode = ReflectionProbeTimeSlicingMode.IndividualFaces;
        RenderProbe();
    }

    public void UpdateComponents()
    {
        if (probe == null)
        {
            probe = TOD_Sky.Instance.Components.ReflectionProbe;
        }
        if (mainCamera == null)
        {
            TGGameCamera tg = FindObjectOfType<TGGameCamera>();
            if (tg != null)
                mainCamera = tg.gameCamera;
        }
        if (probe != null && mainCamera != null)
            renderEnabled = true;
    }

    void Update()
    {
        if (!renderEnabled)
        {
            UpdateComponents();
            return;
        }
        actualTime += Time.deltaTime;
        // With updateTime 2, rendering happens on the first frame after 2 s add up, and the count
        // restarts at zero, dropping the overshoot.
        if (actualTime > updateTime)
        {
            actualTime = 0;
            RenderProbe();
        }
    }

    public void RenderProbe()
    {
        if(mainCamera != null && probe != null && probe.enabled)
            probe.RenderProbe();
    }
}
