/*
 * Counts menu openings in PlayerPrefs, shows an interstitial ad from the fourth opening onward,
 * and hides the aircraft type bar at start and whenever ClearTouches is called.
 */
using UnityEngine;

public class MenuClearTouch : MonoBehaviour
{
	public AirplanesTypesScrollManager airplanesScrollManager;
	public FlightMissionScrollManager missionsScrollManager;

	void Start()
	{
		int showTimes = PlayerPrefs.GetInt ("MENU_SHOW_TIMES");
		if(showTimes > 2)
		{
			BrilaNia.Ads.ShowInterstitial();
		}
		PlayerPrefs.SetInt("MENU_SHOW_TIMES",++showTimes);
		airplanesScrollManager.HideAirplanesTypeBar ();
	
	}

	public void ClearTouches()
	{
		airplanesScrollManager.HideAirplanesTypeBar ();
	}
	
}
