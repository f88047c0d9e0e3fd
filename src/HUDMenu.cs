/*
 * Opens and closes the pause menu from a button, the Escape key, or loss of application focus.
 */
using UnityEngine;

public class HUDMenu : MonoBehaviour {
    public HUDPause pauseMenu;
    bool isPaused;

    /// <summary>
    /// Closing unpauses the game here; opening leaves the pausing to HUDPause.pause.
    /// </summary>
    public void onClick() {
        HUDClickSound.playClickSound();
        isPaused = !isPaused;
        if (isPaused) {
            onEnable();
        } else {
            onDisable();
            BrilaNia.PauseGame(false);
        }
    }

    /// <summary>
    /// Lowercase name, so Unity does not call this as its OnEnable message; it runs only when
    /// called directly.
    /// </summary>
    public void onEnable() {
        pauseMenu.gameObject.SetActive(true);
        pauseMenu.pause();
    }

    public void onDisable() {
        pauseMenu.gameObject.SetActive(false);
    }

    
    private void OnApplicationFocus(bool focus) {
        if (!focus&&!isPaused) {
            onClick();
        }
    }

    private void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            if (isPaused) {
                // With no ButtonBackScript in the scene, Escape does nothing while paused.
                if (FindObjectOfType<ButtonBackScript>() != null && FindObjectOfType<ButtonBackScript>().OpenedObject.Count == 0) {
                    onClick();
                }
            } else {
                onClick();
            }

        }
    }

}
