/*
 * Fades its AudioSource in by night and out otherwise over fadeTime seconds, up to the volume it
 * had at Start.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class TOD_AudioAtNight : MonoBehaviour
{
    public float fadeTime = 1.0f;

    private float lerpTime;
    private AudioSource audioComponent;
    private float audioVolume;

    protected void Start()
    {
        audioComponent = GetComponent<AudioSource>();
        audioVolume = audioComponent.volume;
        audioComponent.enabled = TOD_Sky.Instance.IsNight;
    }

    protected void Update()
    {
        int factor = TOD_Sky.Instance.IsNight ? 1 : -1;
        // lerpTime moves toward 1 at night and toward 0 otherwise, clamped to 0..1; with fadeTime
        // 2, a full fade takes 2 seconds.
        lerpTime = Mathf.Clamp01(lerpTime + factor * Time.deltaTime / fadeTime);
        audioComponent.volume = Mathf.Lerp(0, audioVolume, lerpTime);
        // The source is switched off whenever its volume reaches zero.
        audioComponent.enabled = audioComponent.volume > 0;
    }
}
