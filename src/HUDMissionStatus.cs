/*
 * Counts down a number of seconds on screen and then activates the mission-completed HUD object,
 * whatever the Completed flag is; that flag is only stored in the static MissionCompleted.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class HUDMissionStatus : MonoBehaviour {
	public TextMeshProUGUI title;
	public TextMeshProUGUI subtitle;
	public TextMeshProUGUI contador;
	public static bool MissionCompleted = false;
	float segundos = 0;
	bool Started = false;


	public void startContadorParaMenu(int countDownSeconds, bool Completed) {
		segundos = (float)countDownSeconds;
		contador.text = string.Empty;
		MissionCompleted = Completed;
		Started = true;
	}

	void atualizarContador() {
		// Shows the value before subtracting, rounded to whole seconds by F0.
		contador.text = segundos.ToString("F0");
		segundos -= Time.deltaTime;
		if (segundos <= 0) {
			TGAircraftFacade.hudControls.HudCompletedMission.SetActive(true);
			Started = false;
		}
	}
	
	void Update() {
		if (Started) { atualizarContador(); }
	}

}
