/*
 * Throttle slider for the current aircraft. When the aircraft appears, aircraftOnScene lets the
 * slider go down to the reverse limit, shows the handle and background set matching the engine
 * count, and caches each handle's scale. onValueChange then snaps small values to zero, shrinks
 * the handles as positive values rise, and passes the value on to the aircraft.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDThrottle : TGAircraftDependency {
    public Image sliderBackground1, sliderBackground2, sliderBackground4;
    public RectTransform sliderHandle1, sliderHandle2, sliderHandle4;
    public Slider slider;
    Vector3 firstScaleHandle4, firstScaleHandle2, firstScaleHandle1;

    public override void aircraftOnScene() {

        slider.minValue = TGAircraftFacade.MAX_POWER_REVERSE;

        // Four and two engines get their own art; any other count, including one or three, uses
        // the single-engine set.
        switch (TGAircraft.aircraft.aircraftCreator.lstTurbinesVetor.Length) {
            case 4:
                sliderBackground1.gameObject.SetActive(false);
                sliderBackground2.gameObject.SetActive(false);
                sliderBackground4.gameObject.SetActive(true);
                sliderHandle1.gameObject.SetActive(false);
                sliderHandle2.gameObject.SetActive(false);
                sliderHandle4.gameObject.SetActive(true);
                break;
            case 2:
                sliderBackground1.gameObject.SetActive(false);
                sliderBackground2.gameObject.SetActive(true);
                sliderBackground4.gameObject.SetActive(false);
                sliderHandle1.gameObject.SetActive(false);
                sliderHandle2.gameObject.SetActive(true);
                sliderHandle4.gameObject.SetActive(false);
                break;
            default:
                sliderBackground1.gameObject.SetActive(true);
                sliderBackground2.gameObject.SetActive(false);
                sliderBackground4.gameObject.SetActive(false);
                sliderHandle1.gameObject.SetActive(true);
                sliderHandle2.gameObject.SetActive(false);
                sliderHandle4.gameObject.SetActive(false);
                break;
        }

        // Cached after the SetActive calls, which do not change localScale, so inactive handles
        // keep valid reference scales too.
        firstScaleHandle1 = sliderHandle1.localScale;
        firstScaleHandle2 = sliderHandle2.localScale;
        firstScaleHandle4 = sliderHandle4.localScale;
    }

    public void onValueChange() {

        // Dead zone: values within ±0.08 snap to exactly 0, e.g. 0.05 and -0.07 both become 0.
        slider.value = Mathf.Abs(slider.value) < 0.08f ? 0 : slider.value;
        // Negative values leave the handles at full size; only positive values shrink them.
        float valRev = (slider.value < 0) ? 0 : slider.value;
        float sliderInc = (0.3f * valRev);

        // All three handles are scaled, active or not, so switching sets keeps them in step; e.g.
        // value 0.5 takes 0.15 off each axis, so 1 becomes 0.85.
        sliderHandle1.localScale = new Vector3(firstScaleHandle1.x - sliderInc, firstScaleHandle1.y - sliderInc, firstScaleHandle1.z - sliderInc);
        sliderHandle2.localScale = new Vector3(firstScaleHandle2.x - sliderInc, firstScaleHandle2.y - sliderInc, firstScaleHandle2.z - sliderInc);
        sliderHandle4.localScale = new Vector3(firstScaleHandle4.x - sliderInc, firstScaleHandle4.y - sliderInc, firstScaleHandle4.z - sliderInc);

        // The signed value is passed on, including negatives down to the slider minimum.
        TGAircraftFacade.changeThrottle(slider.value);
    }
}
