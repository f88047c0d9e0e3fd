/*
 * Fades a light toward the intensity it had at Start while the sky reports night and toward zero
 * otherwise, taking fadeTime seconds for a full fade.
 */
using UnityEngine;

[RequireComponent(typeof(Light))]
public class TOD_LightAtNight : MonoBehaviour
{
    public float fadeTime = 1.0f;

    private Light lightComponent;
    private float lightIntensity;
    private float lerpTime;

    protected void Start()
    {
        lightComponent = GetComponent<Light>();
        lightIntensity = lightComponent.intensity;
        lightComponent.enabled = TOD_Sky.Instance.IsNight;
    }

    protected void Update()
    {
        var night = TOD_Sky.Instance.IsNight ? +1 : -1;
        // Progress moves by deltaTime/fadeTime and is clamped to 0..1, so with fadeTime 2 one
        // second of night adds 0.5.
        lerpTime = Mathf.Clamp01(lerpTime + night * Time.deltaTime / fadeTime);
        lightComponent.intensity = Mathf.Lerp(0, lightIntensity, lerpTime);
        lightComponent.enabled = lightComponent.intensity > 0;
    }
}
