/*
 * Sets a light's intensity each frame from a curve keyed by the sky cycle's hour, and switches the
 * light off wherever the curve gives zero or less.
 */
using UnityEngine;

[RequireComponent(typeof(Light))]
public class TOD_LightAtTime : MonoBehaviour
{
    public AnimationCurve Intensity = new AnimationCurve { keys = new Keyframe[]
    {
        new Keyframe(0f, 0f),
        new Keyframe(12f, 1f),
        new Keyframe(24f, 0f),
    } };

    private Light lightComponent;

    protected void Start()
    {
        lightComponent = GetComponent<Light>();
    }

    protected void Update()
    {
        lightComponent.intensity = Intensity.Evaluate(TOD_Sky.Instance.Cycle.Hour);
        lightComponent.enabled = lightComponent.intensity > 0;
    }
}
