/*
 * Rudder buttons: while one is held, the rudder value steps by 1 within -15..15 and the aircraft
 * receives its negated ratio. After release, the value eases back to zero.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HUDRudder : MonoBehaviour {
    public RectTransform imgArrow, imgRule;
    bool isToStabilizeRudder;

    [HideInInspector]
    public float rudderValue;
    /// <summary>
    /// 45% of the rule's height (sizeDelta.y), the arrow's travel from centre at full deflection.
    /// </summary>
    float firstWidth;
    int ctd;
    bool goingRight, changeRudder;

    public void changeValue() {
        float incVal = rudderValue / 15;
        TGAircraftFacade.setRudderInput(-incVal);
    }

    
    void Start() {
        firstWidth = imgRule.sizeDelta.y * 0.45f;
    }

    public void rudderStarted(bool isGoingRight) {
        HUDClickSound.playClickSound();
        goingRight = isGoingRight;
        changeRudder = true;
        isToStabilizeRudder = false;
    }

    public void rudderEnded() {
        changeRudder = false;
        isToStabilizeRudder = true;
    }

    void FixedUpdate() {
        ctd++;
        // ctd counts every fixed step even when idle, so the first change after a press can lag up
        // to five steps; at the default 0.02 s fixed step the value moves 10 units per second.
        if (ctd % 5 == 0 && changeRudder) {
            rudderValue = goingRight ? rudderValue - 1 : rudderValue + 1;
            rudderValue = TGStaticsAndTools.clamp(rudderValue, -15, 15);

            float incRudder = rudderValue / 15;

            imgArrow.anchoredPosition = new Vector2(imgArrow.anchoredPosition.x, firstWidth * incRudder);
            changeValue();
        }
    }

    void Update() {
        if (isToStabilizeRudder) {
            float incRudder = rudderValue / 15;
            incRudder *= 0.8f;
            // Decaying by 0.8 per frame and snapping below 0.1, a full deflection of 1.0 reaches
            // zero on the eleventh frame, since 0.8^11 is about 0.086.
            incRudder = Mathf.Abs(incRudder) < 0.1f ? 0 : incRudder;
            rudderValue = incRudder * 15;

            imgArrow.anchoredPosition = new Vector2(imgArrow.anchoredPosition.x, firstWidth * incRudder);
            changeValue();
            if (incRudder == 0) {
                isToStabilizeRudder = false;
            }

        }
    }
}
