/*
 * On any launch where LOAD_TUTORIAL is not 69, stores 69 and loads TutorialScene; otherwise it
 * loads MenuScene.
 */
using UnityEngine;
using static BrilaNia;

public class TutorialLoader : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        int tutorialDone = PlayerPrefs.GetInt("LOAD_TUTORIAL");

        if (tutorialDone != 69) {
            PlayerPrefs.SetInt("LOAD_TUTORIAL", 69);
            PlayerPrefs.Save();
            BrilaNia.LoadScene("TutorialScene");
        } else {
            BrilaNia.LoadScene("MenuScene");
        }

        

	}
	
}
