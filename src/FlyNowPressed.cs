/*
 * Drives the menu's fly button. Its price label and glow show whether the selected bundle is
 * owned, and selection or purchase events refresh them; a purchase refreshes only when it matches
 * the last selection stored in PlayerPrefs. Pressing play stops the menu music and loads
 * GameScene, but in OUT_OF_HOURS builds a flight needs fuel, otherwise the buy fuel window opens.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class FlyNowPressed : MonoBehaviour
{
	public GameObject buyFuelWindow;
	AudioSource backgroundMusic;

	public TextMeshProUGUI inAppPriceHeader;
	public TextMeshProUGUI InAppPrice;
	public RawImage Glow;

	[HideInInspector]
	public bool isAirplanePurchased;
	[HideInInspector]
	public FlightMissionButton lastMissionSelected;
	public PromoItemsBehaviour[] promoItemsBehaviours;

	public bool ShouldShowHoursPromo()
	{
		string[] AToSearch = new string[]{ "baron", "embrear170", "leerjet"};

		// Only these three bundles can show the promo. It returns true when the first promo item
		// whose object name starts with the bundle is still locked, and false when no item
		// matches. lastMissionSelected must be set before the call.
		if(System.Array.IndexOf(AToSearch, this.lastMissionSelected.myMission.BUNDLE) != -1)
		{
			for(int i = 0; i < promoItemsBehaviours.Length; i++)
			{
				if(promoItemsBehaviours[i].gameObject.name.StartsWith(this.lastMissionSelected.myMission.BUNDLE))
				{
					return !promoItemsBehaviours[i].IsUnlocked();
				}

			}
		}
		return false;
	}

	// Use this for initialization
	void Start()
	{
		ChangeBackgroundMusicStatus(true);
		TGMenuBuyButton.onPlayPressed += TGMenuBuyButton_onPlayPressed;
		TGMenuItemButton.onMenuItemSelected += OnItemSelected;
		BrilaNia.Billing.onPurchasedInApp += OnItemPurchased;
	}

	void OnDestroy()
	{
		TGMenuBuyButton.onPlayPressed -= TGMenuBuyButton_onPlayPressed;
		TGMenuItemButton.onMenuItemSelected -= OnItemSelected;
		if(BrilaNia.Billing != null)
			BrilaNia.Billing.onPurchasedInApp -= OnItemPurchased;
	}

	void OnItemPurchased(string bundle)
	{
		// With no stored selection the fallback NONE is compared, so a purchase refreshes the
		// label only for a bundle named NONE.
		string lastMissionSelected = PlayerPrefs.GetString("MENU_ITEM_BUTTON_LAST_SELECTED", "NONE");

		if(lastMissionSelected == bundle)
		{
			OnItemSelected(bundle);
		}
	}

	void OnItemSelected(string bundle)
	{
		if (BrilaNia.Billing.IsPurchased(bundle) == false) {
			
			Glow.color = new Color(1f, 0.976f, 0.309f);
			inAppPriceHeader.gameObject.SetActive (true);
			InAppPrice.alignment = TextAlignmentOptions.Bottom;
			// If no in-app entry has this bundle, the header and price keep their previous text.
			for (int i = 0; i < TGInApps.INAPPS.Length; i++) {
				if (TGInApps.INAPPS [i].bundle == bundle) {
					inAppPriceHeader.text = "Buy " + TGInApps.INAPPS [i].title;
					InAppPrice.text = TGInApps.INAPPS [i].priceText;
					break;
				}
			}
			isAirplanePurchased = false;
		} else 
		{
			InAppPrice.alignment = TextAlignmentOptions.Midline;
			inAppPriceHeader.gameObject.SetActive (false);
			Glow.color = new Color(0.49f, 0.968f, 0.325f);
			isAirplanePurchased = true;
		}
	}

	void ChangeBackgroundMusicStatus(bool play)
	{
		if(backgroundMusic == null)
		{
			// The AudioSource is looked up on first use and cached.
			backgroundMusic = FindObjectOfType<TGMenuBackgroundMusic>().GetComponent<AudioSource>();
		}
		if (play) {
			backgroundMusic.Play ();
		} else {
			backgroundMusic.Stop ();
		}

	}

	void TGMenuBuyButton_onPlayPressed(string obj)
	{
		TGGameManager.isTutorial = false;
		PlayerPrefs.Save();
		switch(TGBuildConfig.BUILD_TYPE)
		{
		case TGBuildType.OUT_OF_HOURS:
			// FuelManager also handles this play event by spending one unit of fuel.
			if(BrilaNia.Billing.GetCurrencyAmount(TGInAppsCurrencyName.FUEL) > 0)
			{
				ChangeBackgroundMusicStatus(false);			
				PlayerPrefs.SetInt ("IsFSMission", 0);
				PlayerPrefs.SetInt("IS_NEW_GAME",0);
				FSGoToFlightSchool.LastSelectedLiveryBtn = null;
				BrilaNia.LoadScene("GameScene");
			}else
			{
				//show window buy fuel
				buyFuelWindow.gameObject.SetActive(true);
			}
			break;
		default:
			ChangeBackgroundMusicStatus(false);
			PlayerPrefs.SetInt("IS_NEW_GAME",0);			
			PlayerPrefs.SetInt ("IsFSMission", 0);
			FSGoToFlightSchool.LastSelectedLiveryBtn = null;
			BrilaNia.LoadScene ("GameScene");
			break;
		}
	}
}
