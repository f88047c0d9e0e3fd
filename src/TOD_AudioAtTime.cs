/*
 * Sets its AudioSource volume every frame from a curve over the hour of day, and disables the
 * source while the volume is zero.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class TOD_AudioAtTime : MonoBehaviour
{
    /// <summary>
    /// The default curve is silent at hours 0 and 24 and at full volume at hour 12.
    /// </summary>
    public AnimationCurve Volume = new AnimationCurve(
        new Keyframe(0.0f, 0.0f),
        new Keyframe(12.0f, 1.0f),
        new Keyframe(24.0f, 0.0f));

    private AudioSource audioComponent;

    protected void Start()
    {
        audioComponent = GetComponent<AudioSource>();
    }

    protected void Update()
    {
        audioComponent.volume = Volume.Evaluate(TOD_Sky.Instance.Cycle.Hour);
        audioComponent.enabled = audioComponent.volume > 0;
    }
}
