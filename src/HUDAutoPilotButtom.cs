/*
 * Holds one autopilot target that the plus and minus steps move through a wrapping range, and
 * shows it on a TextMeshPro label. A press calls plusStarted or minusStarted, which click, step
 * once and set a repeat flag. Update then repeats the step until buttonRelease clears both flags.
 */
using UnityEngine;
using TMPro;

public class HUDAutoPilotButtom : MonoBehaviour {

    public float minValue;
    public float maxValue;
    public float step = 1f;
    public bool isSet;
    public float autoPilotValue;
    public TextMeshProUGUI textValue;
    private bool isPlusStarted;
    private bool isMinusStarted;
    private int ctd;

    private void Start() {
        textValue.text = "Not Set";
    }

    public void plusStarted() {

        HUDClickSound.playClickSound();
        isPlusStarted = true;

        plus();
    }

    public void minusStarted() {

        HUDClickSound.playClickSound();

        isMinusStarted = true;

        minus();

    }

    private void Update() {
        ctd++;
        // Each step resets ctd to 1, so a held button steps again when ctd reaches 6, five frames
        // later.
        if (ctd % 6 == 0) {
            if (isPlusStarted)
                plus();

            if (isMinusStarted)
                minus();
        }
    }

    public void plus() {
        // The value wraps instead of clamping: with min 0, max 359 and step 1, stepping up from
        // 359 gives 0. minus mirrors this, wrapping below min to max.
        autoPilotValue = autoPilotValue + step > maxValue ? minValue : autoPilotValue + step;

        textValue.text = string.Empty + autoPilotValue;

        isSet = true;
        ctd = 1;
    }

    public void minus() {

        autoPilotValue = autoPilotValue - step < minValue ? maxValue : autoPilotValue - step;

        textValue.text = string.Empty + autoPilotValue;

        isSet = true;
        ctd = 1;
    }

    public void buttonRelease() {
        isPlusStarted = false;
        isMinusStarted = false;
    }

}
