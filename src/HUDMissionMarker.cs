/*
 * Animates a chain of marker images by moving a yellow highlight backwards through them every 0.3
 * s. It switches between showing those images and a side arrow depending on whether the target is
 * behind the airplane.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDMissionMarker : MonoBehaviour {
    public Image[] lstImages;
    int indice;
    public UIBitmapFont bitmapFont;
    int state;
    public RectTransform missionArrow;

    void Start() {
        InvokeRepeating("UpdateMissionMarker", 0.01f, 0.3f);
    }

    private void UpdateMissionMarker() {
        // Steps down and wraps to the last index; with 3 images and starting from 0, the highlight
        // visits 2, 1, 0, 2.
        indice = (indice - 1 < 0) ? lstImages.Length - 1 : indice - 1;
        for (int i = 0; i < lstImages.Length; i++) {
            lstImages[i].color = (i == indice) ? Color.yellow : Color.green;
        }
    }

    public void setArrowMarker(bool isBehindAirplane, bool left) {

        // state starts at 0, so the first call always applies the enabled flags; later calls touch
        // them only when the case changes.
        int setN = (isBehindAirplane) ? 1 : 2;
        if (state != setN) {
            state = setN;
            if (state == 1) {
                for (int i = 0; i < lstImages.Length; i++) {
                    lstImages[i].enabled = false;
                }
            } else {
                for (int i = 0; i < lstImages.Length; i++) {
                    lstImages[i].enabled = true;
                }
            }
        }
        // An x scale of -1 mirrors the arrow for the right side; a zero scale hides it when the
        // target is ahead.
        missionArrow.localScale = (isBehindAirplane) ? new Vector3((left) ? 1 : -1, 1, 1) : Vector3.zero;
    }

}
