/*
 * Animates thrust reversers and fades their sound whenever the throttle crosses below zero.
 * LateUpdate turns the throttle sign into a requested state. setReverseStatus acts only on a
 * change and calls animateReverse, which plays the clip forwards to deploy or backwards to stow,
 * then blocks until Unblock runs at the clip's end.
 */
using UnityEngine;

public class ReverseManager : MonoBehaviour {

    public AudioSource reverseSound;
    private bool changeState;
    private bool animating;
    private Animation animAircraft;
    private bool reverseOn;
    private bool reverseStatus;
    public string animationName;

    public float speed = 0.1f;

    void Start() {
        animAircraft = gameObject.GetComponentInChildren<Animation>();

        reverseOn = false;
        reverseStatus = reverseOn;
    }

    void LateUpdate() {
        
        if (TGAircraft.aircraft == null)
            return;

        if (TGAircraftFacade.throttle < 0)
            setReverseStatus(true);
        else
            setReverseStatus(false);
    }

    void animateReverse() {

        // Same as !animating; while a clip runs, the toggle is skipped.
        if (!animating || (changeState && !animating)) {

            reverseOn = !reverseOn;

            if (!reverseOn) {
                animAircraft[animationName].normalizedTime = 1f;
                animAircraft[animationName].speed = -speed;
                InvokeRepeating("fadeOutAudio", 0.05f, 0.05f);
            } else {
                animAircraft[animationName].normalizedTime = 0f;
                animAircraft[animationName].speed = speed;
                InvokeRepeating("fadeInAudio", 0.05f, 0.05f);
            }

            animating = true;
            changeState = false;

            animAircraft.Play(animationName);

            Invoke("Unblock", animAircraft[animationName].length / speed);

        } else {
            changeState = false;
        }

        // If the request changed while blocked, this retries every 0.1 s until the block lifts and
        // reverseOn catches up.
        if (reverseOn != reverseStatus)
            Invoke("animateReverse", 0.1f);
    }

    public void fadeInAudio() {

        if (!reverseSound.isPlaying) {
            reverseSound.Play();
            reverseSound.volume = 0f;
        }

        // Steps of 0.05 every 0.05 s reach full volume in one second.
        reverseSound.volume += 0.05f;
        if (reverseSound.volume >= 1) {
            reverseSound.volume = 1f;
            CancelInvoke("fadeInAudio");
        }
    }

    public void fadeOutAudio() {
        if (reverseSound.isPlaying) {
            // Half the fade-in step, so fading from full takes two seconds; the source keeps
            // playing at zero volume.
            reverseSound.volume -= 0.025f;
            if (reverseSound.volume <= 0) {
                reverseSound.volume = 0;
                CancelInvoke("fadeOutAudio");
            }
        }
    }

    public void setReverseStatus(bool isOn) {
        if (reverseStatus != isOn) {
            reverseStatus = isOn;
            animateReverse();
        }
    }

    public void Unblock() {
        animating = false;
    }

}
