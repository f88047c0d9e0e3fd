/*
 * Button that cycles the simulation speed through 1x, 2x, 4x and back by setting Time.timeScale
 * and its label.
 */
using UnityEngine;
using TMPro;

public class HUDSimulationRate : MonoBehaviour {
    public TextMeshProUGUI texto;

    [HideInInspector]
    public float time = 1;

    private void Start() {
        time = 1;
        updateTime();
    }

    private void updateTime() {
        texto.text = time + " x";
        Time.timeScale = time;
    }

    public void onClick() {
        HUDClickSound.playClickSound();
        // Any value other than 1 or 2 returns to 1.
        time = (time == 1) ? 2 : time == 2 ? 4 : 1;
        updateTime();
    }
}
