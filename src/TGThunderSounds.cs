/*
 * Exposes a public AudioSource array and has no logic of its own.
 */
using UnityEngine;

public class TGThunderSounds : MonoBehaviour {

	public AudioSource[] audios;
}
