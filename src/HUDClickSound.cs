/*
 * Plays the click and gaveta sounds through static methods, so other HUD code can call them
 * without a reference. Start copies the inspector audio sources into static fields, and Update
 * counts frames in a shared static counter. Either sound is skipped until timerSound counts have
 * passed since the last one played, and playing resets the counter, so one sound also holds back
 * the other.
 */
using UnityEngine;

public class HUDClickSound : MonoBehaviour {

    public static int timerSound = 50;
    public AudioSource audioSourceClick;
    public AudioSource audioSourceGaveta;
    private static AudioSource audioSourceClickStatic;
    private static AudioSource audioSourceGavetaStatic;
    private static int ctdSound;

    // Use this for initialization
    void Start() {
        BrilaNia.MuteAudio(false);
        timerSound = 50;
        audioSourceClickStatic = audioSourceClick;
        audioSourceGavetaStatic = audioSourceGaveta;
    }

    // Update is called once per frame
    void Update() {
        ctdSound++;
    }

    public void playClick() {
        playClickSound();
    }

    public void playGaveta() {
        playClickGaveta();
    }

    public static void playClickSound() {

        if (ctdSound < timerSound) {
            return;
        }

        if (audioSourceClickStatic != null) {
            audioSourceClickStatic.Play();
            ctdSound = 0;
        }
    }

    public static void playClickGaveta() {
        if (ctdSound < timerSound) {
            return;
        }

        if (audioSourceGavetaStatic != null) {
            audioSourceGavetaStatic.Play();
            ctdSound = 0;
        }
    }

}
