/*
 * Fades a particle system's emission rate toward the rate it had at Start while the sky reports
 * day and toward zero otherwise, over fadeTime seconds.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class TOD_ParticleAtDay : MonoBehaviour
{
    public float fadeTime = 1.0f;

    private ParticleSystem particleComponent;
    private float particleEmission;
    private float lerpTime;

    protected void Start()
    {
        particleComponent = GetComponent<ParticleSystem>();
        particleEmission = particleComponent.GetEmissionRate();
        particleComponent.SetEmissionRate(TOD_Sky.Instance.IsDay ? particleEmission : 0);
    }

    protected void Update()
    {
        var day = TOD_Sky.Instance.IsDay ? +1 : -1;
        // Progress steps by deltaTime/fadeTime and is clamped to 0..1; the starting rate is then
        // scaled by it.
        lerpTime = Mathf.Clamp01(lerpTime + day * Time.deltaTime / fadeTime);
        particleComponent.SetEmissionRate(Mathf.Lerp(0, particleEmission, lerpTime));
    }
}
