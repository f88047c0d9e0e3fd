/*
 * Backs the options window: each button handler forwards to a rating, feedback, store or billing
 * helper, or opens another panel.
 */
using UnityEngine;

public class ConfigManager : MonoBehaviour {
	public GameObject recordGamePlayButton;
	public GameObject controlsButton;
	public GameObject hudWeather;
	public ButtonBackScript btnBack;

	public GameObject QualityScreen;
	// Use this for initialization
	void Start () {
		recordGamePlayButton.SetActive (false);
		// At start the record button is hidden, and controls show only on mobile platforms.
		controlsButton.SetActive (BrilaNia.isMobilePlatform ());
	}

	public void RateUs()
	{
		TGRateApp.StartRateApp ();
	}

	public void FeedBack()
	{
		TGRateApp.SendEmail ();
	}
		
	public void MoreGames()
	{
		TGMoreGames.ShowMoreGames ();
	}
		
	public void RestorePurchases()
	{
		BrilaNia.Billing.RestorePurchases ();
	}

	public void onWeatherClick()
	{
		hudWeather.SetActive(true);
		HUDWeaterTime weather = hudWeather.GetComponent<HUDWeaterTime>();
		weather.updateScreen();
	}

	public void OpenQuality()
	{
		// Pops the back stack's top first. Closing WINDOW_QUALITY later makes ButtonBackScript
		// reopen options.
		btnBack.CloseClick();
		QualityScreen.SetActive(true);
	}
}
