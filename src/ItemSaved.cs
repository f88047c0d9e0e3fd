/*
 * A row in the saved-games list. Clicking it asks SaveGameManager to select this row's save file
 * name and plays the click sound. isEnable and isDisable switch the border, the title colour and
 * the isSelected flag of the highlighted row.
 */
using UnityEngine;
using UnityEngine.UI;
public class ItemSaved : MonoBehaviour {
    public int saveID;
    public string saveFileName;
    public UIBitmapFont title, hour,plane;
    public Image selectedBorder;
    public SaveGameManager saveGameManager;
    public bool isSelected;
    public void onClick() {
        saveGameManager.SelectSaveGame(saveFileName);
        HUDClickSound.timerSound = 5;
        HUDClickSound.playClickSound();
        print("clicou");
    }
    public void isEnable() {
        selectedBorder.enabled = true;
        title.color = Color.yellow;
        isSelected = true;
    }

    public void isDisable() {
        selectedBorder.enabled = false;
        title.color = Color.white;
        isSelected = false;
    }
}
