/*
 * Toggle button whose three hooks are empty, so only the base class state and image switching
 * apply.
 */
using UnityEngine;

public class HUDGPS : HUDButtonToggle {

    public override void changeValue() {
    }

    public override void onEnable() {
    }

    public override void onDisable() {
    }

}
