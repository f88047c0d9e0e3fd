/*
 * Shows the flight-school mission description on the pause HUD.
 */
using UnityEngine;
using TMPro;

public class FSHudTextPause : MonoBehaviour {
    // Use this for initialization
    void Start () {
        if (TGGameManager.isFsMission)
        {
            GetComponent<TextMeshProUGUI>().text= TGGameManager.FSMissionDescription;
        }
        else
        {
            // Outside a flight-school mission the whole parent panel is hidden.
            transform.parent.gameObject.SetActive(false);
        }
    }

}
