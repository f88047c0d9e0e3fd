/*
 * Collects the HUDCameraSet buttons under this object on Start. disableOthers switches off and
 * redraws every button whose id differs from the one passed in.
 */
using UnityEngine;

public class HUDCamera : MonoBehaviour {

    public HUDCameraSet[] lstCameras;

    // Use this for initialization
    void Start() {
        lstCameras = GetComponentsInChildren<HUDCameraSet>();
    }

    public void disableOthers(HUDCameraSet me) {
        for (int k = 0; k < lstCameras.Length; k++) {
            if (lstCameras[k].id != me.id) {
                lstCameras[k].isOn = false;
                lstCameras[k].changeState();

            }
        }
    }
}
