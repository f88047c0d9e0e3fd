/*
 * Drives the flap slider. aircraftOnScene spaces the tick marks along the ruler for the aircraft's
 * number of flap positions. changeValue snaps the slider to the nearest position, sets that flap
 * index on the facade and shows its angle. Each enable starts a coroutine that rewrites the angle
 * text half a second later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using TMPro;

public class HUDFlaps : TGAircraftDependency {

    public Slider sliderFlap;
    public RectTransform[] stepsFlap;
    public RectTransform ImgRule;
    private string lateUpdateForFlap = string.Empty;
    public TextMeshProUGUI angleText;

    public override void aircraftOnScene() {

        float ruleHeight = ImgRule.sizeDelta.y;

        int length = TGAircraftFacade.getFlaps().Length;
        // With 4 flap entries and a 300-unit ruler, step is 100 and marks 0 to 2 sit at 150, 50
        // and -50. Mark 0 is hidden, and so is every mark from length-1 on.
        float step = ruleHeight / (length - 1);
        for (int k = 0; k < stepsFlap.Length; k++) {
            if (k == 0) {
                stepsFlap[k].gameObject.SetActive(false);
            }
            if (k < length - 1) {
                stepsFlap[k].anchoredPosition = new Vector2(stepsFlap[k].anchoredPosition.x, (ruleHeight / 2) - (step * k));
            } else {
                stepsFlap[k].gameObject.SetActive(false);
            }
        }

        angleText.text = string.Empty + 0;
    }

    public void changeValue() {
        float v = sliderFlap.value;

        float percentStep = 1f / (TGAircraftFacade.getFlaps().Length - 1);
        // Adding half a step before truncating rounds to the nearest position. With 4 entries
        // (step 1/3), 0.6 becomes 0.767, pos 2, and the slider snaps to about 0.667.
        v = v + (percentStep / 2);

        int pos = (int)(v / percentStep);
        v = pos * percentStep;
        sliderFlap.value = v;

        int curAngle = TGAircraftFacade.getFlaps()[pos];
        curAngle = (curAngle == 1 ? 0 : curAngle);
        TGAircraftFacade.setFlap(pos);

        // Angles of 1 or less display as 0.
        lateUpdateForFlap = curAngle <= 1 ? string.Empty + 0 : string.Empty + curAngle;

        angleText.text = lateUpdateForFlap;
    }

    private void OnEnable() {
        StartCoroutine(updateLate());
    }

    IEnumerator updateLate() {

        yield return new WaitForSeconds(0.5f);

        angleText.text = lateUpdateForFlap;

    }

}
