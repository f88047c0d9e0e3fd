/*
 * Lets the Escape key trigger the click handlers of this object's Button.
 */
using UnityEngine;
using UnityEngine.UI;
using static BrilaNia;

//TG_BUTTON_CLOSE_SCRIPT
public class TGButtonCloseInvoke : MonoBehaviour {

    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            // Requires a Button on this same GameObject.
            GetComponent<Button>().onClick.Invoke();
        }
    }
}
