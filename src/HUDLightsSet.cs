/*
 * Toggle button for one aircraft light: each click flips isOn, passes it to the aircraft, and
 * swaps between the normal and clicked images.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDLightsSet : MonoBehaviour {
    public static int idLightsSet;

    public int id;
    public TGAircraftFacade.Lights light;
    public Image clicked, normal;
    public bool isOn = true;


    void Start() {
        // Ids come from a static counter in Start order and are not reset here, so they keep
        // rising across instances.
        id = idLightsSet++;
        changeState();
    }

    public void onClick() {
        HUDClickSound.playClickSound();
        isOn = !isOn;
        TGAircraftFacade.changeLight(light, isOn);
        changeState();
    }

    public void changeState() {
        normal.enabled = !isOn;
        clicked.enabled = isOn;
    }
}
