/*
 * Fades a black image, and optionally its label, in or out over 100 frames. The static fadeIn and
 * fadeOut calls reset a shared frame counter to start a fade. Awake sets the counter to 999, so
 * nothing animates until a fade is requested.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class HUDFadeOut : MonoBehaviour {

    public Image imageToFade;
    public TextMeshProUGUI label;
    private static float ctd = 999;
    private static bool isFadingIn;
    public static bool ChangeTextTo;

    private void Awake() {
        ctd = 999;
    }

    public static void fadeIn(bool changetext) {
        isFadingIn = true;
        ctd = 0;

        ChangeTextTo = changetext;
    }

    public static void fadeOut(bool changetext) {
        isFadingIn = false;
        ctd = 0;

        ChangeTextTo = changetext;
    }

    void Update() {
        ctd++;
        float timeForFade = 100;
        if (ctd <= timeForFade) {
            // At frame 25 a fade-in gives alpha 0.25 and a fade-out gives 0.75. With ChangeTextTo
            // false the label is kept fully transparent.
            float alpha = (isFadingIn ? (ctd / timeForFade) : 1 - (ctd / timeForFade));

            alpha = TGStaticsAndTools.clamp(alpha, 0f, 1f);

            if (ChangeTextTo)
                label.color = new Color(label.color.r, label.color.g, label.color.b, alpha);
            else
                label.color = new Color(label.color.r, label.color.g, label.color.b, 0);
            imageToFade.color = new Color(0, 0, 0, alpha);

        }
    }
}
