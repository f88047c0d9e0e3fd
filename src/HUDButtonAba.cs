/*
 * Two-image button that swaps its normal and pressed images through changeState. On Start each
 * instance takes the next number from the static idButton counter, so ids follow Start order.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDButtonAba : MonoBehaviour {

    public static int idButton = 0;
    public Image normal;
    public Image pressed;
    public RectTransform gaveta;
    public int id;
    public bool isButtonPressed;

    private void Start() {
        id = idButton++;
        changeState(false);
    }

    public void changeState(bool isPressed) {
        isButtonPressed = isPressed;
        normal.enabled = !isButtonPressed;
        pressed.enabled = isButtonPressed;
    }

}
