/*
 * Toggle button that shows hudFPs while enabled and hides it while disabled.
 */
using UnityEngine;

public class HUDFPS : HUDButtonToggle {

    public GameObject hudFPs;

    public override void changeValue() {
    }

    public override void onEnable() {
        hudFPs.SetActive(true);
    }

    public override void onDisable() {
        hudFPs.SetActive(false);
    }
}
