/*
 * Fades a light toward the intensity it had at Start while the sky reports day and toward zero
 * otherwise, taking fadeTime seconds for a full fade.
 */
using UnityEngine;

[RequireComponent(typeof(Light))]
public class TOD_LightAtDay : MonoBehaviour
{
    public float fadeTime = 1.0f;

    private Light lightComponent;
    private float lightIntensity;
    private float lerpTime;

    protected void Start()
    {
        lightComponent = GetComponent<Light>();
        lightIntensity = lightComponent.intensity;
        lightComponent.enabled = TOD_Sky.Instance.IsDay;
    }

    protected void Update()
    {
        var day = TOD_Sky.Instance.IsDay ? +1 : -1;
        // Progress moves by deltaTime/fadeTime and is clamped to 0..1, so with fadeTime 2 one
        // second of day adds 0.5.
        lerpTime = Mathf.Clamp01(lerpTime + day * Time.deltaTime / fadeTime);
        lightComponent.intensity = Mathf.Lerp(0, lightIntensity, lerpTime);
        lightComponent.enabled = lightComponent.intensity > 0;
    }
}
