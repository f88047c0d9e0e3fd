/*
 * Tracks whether a press began outside the UI: clicked and parouClick set a shared static flag and
 * mirror it into TGAircraftFacade.clickAbleToOrbit.
 */
using UnityEngine;

using UnityEngine.UI;


public class HUDClickManager : MonoBehaviour {

    public static bool clickOutsideUI = false;
    public RectTransform hudVerde;

    public void clicked() {
        clickOutsideUI = true;
        TGAircraftFacade.clickAbleToOrbit = clickOutsideUI;
    }

    public void parouClick() {
        clickOutsideUI = false;
        TGAircraftFacade.clickAbleToOrbit = clickOutsideUI;
    }

}
