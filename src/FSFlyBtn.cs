using UnityEngine;

public class FSFlyBtn : MonoBehaviour {

	public void Fly () {
        // Go to gamescene
        HUDClickSound.playClickSound();
        TGGameManager.selectedMission = null;
        PlayerPrefs.SetInt("IsFSMission", 1);
        PlayerPrefs.SetInt("IS_NEW_GAME", 0); // 0: direto do hangar, 1: se for criar o voo novo (?)
        FSGoToFlightSchool.LastSelectedLiveryBtn = null;
        BrilaNia.LoadScene("GameScene");
    }
}
