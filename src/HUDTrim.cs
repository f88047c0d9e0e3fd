/*
 * Trim buttons: while one is held, every fifth fixed step moves the trim one unit within -15..15
 * and sends the ratio trim/15 to the aircraft. On release the value stays where it is.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HUDTrim : MonoBehaviour {
    public RectTransform imgArrow, imgRule;

    float trim;
    float firstHeight;
    int ctd;
    bool goingUp, changeTrim;

    
    private void Start() {
        firstHeight = imgRule.sizeDelta.y * 0.45f;
    }

    private void FixedUpdate() {
        ctd++;
        if (ctd % 5 == 0 && changeTrim) {
            trim = goingUp ? trim + 1 : trim - 1;
            trim = TGStaticsAndTools.clamp(trim, -15, 15);

            // E.g. three steps up give 3/15 = 0.2, placing the arrow at 0.2 of firstHeight above
            // centre.
            float incTrim = trim / 15;

            imgArrow.anchoredPosition = new Vector2(imgArrow.anchoredPosition.x, firstHeight * incTrim);
            TGAircraftFacade.setTrim(incTrim);
        }
    }

    public void trimStart(bool isGoingUp) {
        HUDClickSound.playClickSound();
        goingUp = isGoingUp;
        changeTrim = true;

    }
    public void trimStoped() {
        changeTrim = false;
    }


}
