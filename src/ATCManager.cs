/*
 * Plays a random lstClip entry on the attached AudioSource two seconds after Start, then again
 * every invokeTime plus up to randomTime seconds; a null or empty list ends the cycle.
 */
using UnityEngine;

public class ATCManager : MonoBehaviour
{
    public AudioClip[] lstClip;
    public float invokeTime = 20f;
    public float randomTime = 10f;
    // Use this for initialization
    void Start ()
    {
        Invoke("playAudio", 2);        
    }

    void playAudio()
    {
        if (lstClip == null || lstClip.Length <= 0) return;

        int index = Random.Range(0, lstClip.Length);

        GetComponent<AudioSource>().clip = lstClip[index];
        GetComponent<AudioSource>().Play();
        Invoke("playAudio", invokeTime + Random.Range(0, randomTime));
    }
}
