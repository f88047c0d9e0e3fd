/*
 * Base for HUD toggle buttons; subclasses react through changeValue, onEnable and onDisable. On
 * Awake each instance numbers itself from a static counter, gathers the HUDButtonToggle components
 * under its parent, and starts disabled, or enabled if startEnable is set. A click runs
 * changeState, which flips the state and then calls changeValue. Enabling a button whose isSwitch
 * is false disables every sibling that has isAffectedByOthers set.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class HUDButtonToggle : MonoBehaviour {

    public bool startEnable;
    private static int id = 0;
    private int myId;
    public bool isSwitch = true;
    public bool isAffectedByOthers = true;
    public Image clicked;
    public Image normal;
    public UIBitmapFont valueText;

    [HideInInspector]
    public bool isEnable;
    public bool allowDisable = true;
    private HUDButtonToggle[] otherButtons;

    private void Awake() {
        id++;

        myId = id;

        // The result includes this button itself, which is why enable compares myId to skip it.
        otherButtons = transform.parent.GetComponentsInChildren<HUDButtonToggle>();

        disable();

        if (startEnable) {
            enable();
        }
    }

    public void onClick() {

        changeState();
    }

    public void enable() {
        clicked.enabled = true;
        normal.enabled = false;
        isEnable = true;
        onEnable();

        for (int k = 0; k < otherButtons.Length; k++) {
            if (otherButtons[k].myId != myId && !isSwitch && otherButtons[k].isAffectedByOthers) {
                otherButtons[k].disable();
            }
        }
    }

    public void disable() {
        clicked.enabled = false;
        normal.enabled = true;
        isEnable = false;
        onDisable();
    }

    public void changeState() {

        // With allowDisable false, clicking an enabled button does nothing and changeValue is not
        // called.
        if (!allowDisable && isEnable)
            return;
        if (isEnable) {
            disable();
        } else {
            enable();
        }

        changeValue();
    }

    public abstract void changeValue();

    public abstract void onEnable();

    public abstract void onDisable();

}
