/*
 * Holds one sparkle's particle systems, collision quad and sound.
 */
using UnityEngine;

public class TGSparkle : MonoBehaviour
{
    public ParticleSystem sparklePoint;
    public ParticleSystem sparkleTail;
    public Transform colisionQuad;
    public AudioSource audioSource;
}
