/*
 * On/off button that starts on and takes a sequential id from the static idComSet counter on
 * Start. Each click plays the click sound, flips isOn and swaps the normal and clicked images.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDComSet : MonoBehaviour {

    public static int idComSet;

    public int id;
    public Image clicked;
    public Image normal;
    public bool isOn = true;

    // Use this for initialization
    void Start() {
        id = idComSet++;
        changeState();
    }

    public void onClick() {

        HUDClickSound.playClickSound();

        isOn = !isOn;

        changeState();
    }

    public void changeState() {
        normal.enabled = !isOn;
        clicked.enabled = isOn;
    }
}
