/*
 * Handles the menu's back actions in two ways. OpenedObject acts as a stack of open windows:
 * DeviceBackButton pushes on enable, and CloseClick pops from the button or Escape, or opens the
 * quit dialog when it is empty. Separately, EnableBack swaps the first screen for a sub-screen and
 * relabels the button, and BackClick restores it.
 */
using UnityEngine;
using System.Collections.Generic;
using TMPro;
using UnityEngine.SceneManagement;

public class ButtonBackScript : MonoBehaviour {

	public GameObject ArrowImage;
	public GameObject standardMissionsScroll;
	public GameObject scrollAirplanesTypes;
	public GameObject scrollAirplanesFamilies;
	public GameObject buttonBuy;
	public GameObject buttonOffers;
	public GameObject buttonUnlockHours;
	public GameObject buttonMissions;
	public GameObject flightMissionNewRouteButton;
	public GameObject clearTouches;
	public GameObject UnlockAllMissionsButton;
	public GameObject unlockAirplaneWithHoursButton;
	[HideInInspector]
	public FlyNowPressed flyNowButton;
	public TextMeshProUGUI buttonText;
	GameObject objectToDisableOnBackClick;
	string airplaneName;
	[HideInInspector]
	public FlightMissionManager flightMissionManager;
	[HideInInspector]
	public FlightMissionScrollManager flightMissionScrollManager;
	bool wasUnlockVisible;
	bool isInFirstScreen;
	public FlightMissionButton mainMenuSelectedMission;

	public GameObject windowOptions;
	public GameObject QuitGameDialog;

	/// <summary>
	/// Only builds other than OUT_OF_HOURS resize and move the button. The managers found here are
	/// used later by BackClick and BackToMainScreen.
	/// </summary>
	void Start () {
		if(TGBuildConfig.BUILD_TYPE != TGBuildType.OUT_OF_HOURS)
		{
			GetComponent<RectTransform>().sizeDelta = new Vector2(405.85f, 66f);
			GetComponent<RectTransform>().anchoredPosition = new Vector2(-595.13f, 1f);
		}
			
		isInFirstScreen = true;
		flightMissionManager = FindObjectOfType<FlightMissionManager>();
		flightMissionScrollManager = FindObjectOfType<FlightMissionScrollManager>();
		flyNowButton = FindObjectOfType<FlyNowPressed>();
	}

	public List<GameObject> OpenedObject = new List<GameObject>();

	public void CloseClick()
	{
		if(OpenedObject.Count > 0) {
			if (OpenedObject[OpenedObject.Count-1].name == "HUD-Controls") {
				TGAircraftFacade.hudControls.onBack();
			} 

			if (OpenedObject[OpenedObject.Count-1].name == "WINDOW_BUY_HOURS") {
				BrilaNia.Ads.ShowBanner();
			} 

			// Read before the pop below, because once the entry is removed the top of the list is
			// a different window.
			bool isQuality = OpenedObject[OpenedObject.Count-1].name == "WINDOW_QUALITY";
			if(OpenedObject[OpenedObject.Count-1].GetComponent<DeviceBackButton>() != null)
			{
				OpenedObject[OpenedObject.Count-1].GetComponent<DeviceBackButton>().Close();
				OpenedObject.RemoveAt(OpenedObject.Count-1);
			}
            else
            {
                // A top entry with no DeviceBackButton is handed to its HUDWeaterTime and stays in
                // the list.
                OpenedObject[OpenedObject.Count - 1].GetComponent<HUDWeaterTime>().onBack();
            }

			if(isQuality)
			{
				// Closing the quality window reopens options, because ConfigManager.OpenQuality
				// calls CloseClick just before showing quality.
				windowOptions.SetActive(true);
			}
		} else if (QuitGameDialog != null)
			QuitGameDialog.SetActive(true);

	}

	public void Leavegame() {
		Application.Quit();
	}


	void Update () {

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			CloseClick();
		}
	
	}

	public void SetAirplaneState(string airplaneName)
	{
		this.airplaneName = airplaneName;
		ArrowImage.SetActive (false);
		this.buttonText.text = airplaneName;
		isInFirstScreen = true;
	}

	public void EnableBack(GameObject objectToDisableOnBack)
	{
		objectToDisableOnBackClick = objectToDisableOnBack;
		buttonText.text = "      BACK";
		ArrowImage.SetActive (true);
		// Saved because ActivateFirstScreen never touches this button, so BackClick reshows it
		// only if it was visible.
		wasUnlockVisible = UnlockAllMissionsButton.activeSelf;
		ActivateFirstScreen(false);
		isInFirstScreen = false;
	}

	public void BackClick()
	{
		if (isInFirstScreen == false) {
			
			// Does nothing on the first screen. Restoring resets the label to the stored airplane
			// name and hides the arrow.
			SetAirplaneState (airplaneName);
			objectToDisableOnBackClick.SetActive (false);
			ActivateFirstScreen (true);
			if (wasUnlockVisible) {
				UnlockAllMissionsButton.SetActive (true);
			}
			isInFirstScreen = true;
			// Re-toggles the main menu mission unless the scroll manager reuses the last selected
			// toggle.
			if(mainMenuSelectedMission != null && flightMissionScrollManager.useLastSelectedMissionToggle == false)
			{
				mainMenuSelectedMission.Toggled(true);
			}
		}
	}

	public void ActivateFirstScreen(bool activate)
	{
		standardMissionsScroll.SetActive (activate);
		scrollAirplanesTypes.SetActive (activate);
		scrollAirplanesFamilies.SetActive (activate);
		buttonBuy.SetActive (activate);
		if(TGBuildConfig.BUILD_TYPE != TGBuildType.LIGHT)
		{
			buttonOffers.SetActive(activate);
		}
		buttonMissions.SetActive (activate);
		flightMissionNewRouteButton.SetActive (activate);
		clearTouches.SetActive(activate);
	}

	public void BackToMainScreen(bool updateMissionsList)
	{
		BackClick ();
		if (updateMissionsList) {
			// Calling Start again rebuilds the missions before the scroll reloads the last
			// selected family.
			flightMissionManager.Start ();
			flightMissionScrollManager.StartUpdateScrollItems (flightMissionScrollManager.lastFamilySelected);
		}
	}
}
