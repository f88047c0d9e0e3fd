/*
 * Shows the on or off image for isOn; Start applies the initial value, and each click plays a
 * sound and flips it.
 */
using UnityEngine;
using UnityEngine.UI;

public class TGButtonSwitch : MonoBehaviour {

    public Image on,off;
    public bool isOn = true;
    void Start()
    {
        changeState();
    }
    public void onClick()
    {
        HUDClickSound.playClickSound();
        isOn = !isOn;
        changeState();
    }

    public void changeState()
    {
        on.enabled = isOn;
        off.enabled = !isOn;
    }
}
