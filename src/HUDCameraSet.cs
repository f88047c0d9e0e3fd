/*
 * Camera selector button whose id is the integer value of its cam enum. A click plays the click
 * sound, flips isOn, asks the facade to switch to that camera, has the parent HUDCamera turn off
 * the other buttons, then redraws its own images.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDCameraSet : MonoBehaviour {

    public static int idCameraSet;

    public int id;
    public TGAircraftFacade.Cameras cam;
    public Image clicked;
    public HUDCamera hudCameras;
    public Image normal;
    public bool isOn;

    // Use this for initialization
    void Start() {
        id = (int)cam;

        changeState();

    }

    public void Init() {
        id = (int)cam;
    }

    public void onClick() {

        HUDClickSound.playClickSound();

        isOn = !isOn;
        TGAircraftFacade.changeCamera(cam, true);
        hudCameras.disableOthers(this);

        changeState();
    }

    public void changeState() {
        normal.enabled = !isOn;
        clicked.enabled = isOn;
    }

}
