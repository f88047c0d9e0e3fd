/*
 * Shows the fuel gauge in OUT_OF_HOURS builds and deactivates itself in all others. Fuel is a
 * billing currency: each play press spends one, a finished rewarded ad adds one, and buying
 * fullfuel hides the purchase options. Each change redraws the gauge.
 */
using UnityEngine;
using UnityEngine.UI;

public class FuelManager : MonoBehaviour
{

	public Image[] fuelbars;
	public RawImage glow;
	public GameObject fuelPurchaseOptions;
	public Sprite whiteFuelSprite;
	public Sprite blackFuelSprite;
	public AirplanesTypesScrollManager airplanetype;

	// Use this for initialization
	void Start()
	{
		// With no purchase options panel, nothing is subscribed and the gauge is never drawn.
		if (fuelPurchaseOptions == null)
		{
			return;
		}

		if (TGBuildConfig.BUILD_TYPE == TGBuildType.OUT_OF_HOURS)
		{
			// Two units or fewer show purchase options, but only when the airplane type bar is
			// assigned and can be hidden.
			if (BrilaNia.Billing.GetCurrencyAmount(TGInAppsCurrencyName.FUEL) <= 2)
			{
				if(airplanetype != null){
					airplanetype.HideAirplanesTypeBar();
					
					fuelPurchaseOptions.SetActive(true);
				}
			} else
			{
				fuelPurchaseOptions.SetActive(false);
			}

			BrilaNia.Billing.onPurchasedInApp += OnPurchasedInApp;
			BrilaNia.Ads.onRewardedCompleted += OnRewardedCompleted;
			TGMenuBuyButton.onPlayPressed += OnPlayPressed;


			UpdateFuelCount();

		} else
		{
			gameObject.SetActive(false);
		}

	}

	void OnPlayPressed(string lastInAppSelected)
	{
		BrilaNia.Billing.ExpendCurrencyAmount(TGInAppsCurrencyName.FUEL, 1);
		UpdateFuelCount();
	}

	void OnDestroy()
	{
		if(BrilaNia.Billing != null)
			BrilaNia.Billing.onPurchasedInApp -= OnPurchasedInApp;
		if(BrilaNia.Ads != null)
			BrilaNia.Ads.onRewardedCompleted -= OnRewardedCompleted;
		TGMenuBuyButton.onPlayPressed -= OnPlayPressed;
	}

	public void OnPurchasedInApp(string bundle)
	{
		if (bundle == "fullfuel")
		{
			fuelPurchaseOptions.gameObject.SetActive(false);
			UpdateFuelCount();
		}
	}

	public void StartBuyFuel()
	{
		BrilaNia.Billing.StartItemPurchase("fullfuel");
	}

	public void ShowRewarded()
	{
		BrilaNia.Ads.ShowRewarded();
	}

	public void OnRewardedCompleted()
	{
		BrilaNia.Billing.AddCurrencyAmount(TGInAppsCurrencyName.FUEL, 1);
		UpdateFuelCount();
		fuelPurchaseOptions.gameObject.SetActive(false);
	}

	void UpdateFuelCount()
	{
		// Needs at least ten bars. Fuel is clamped to 0..10, and three or less turns every bar and
		// the glow red, otherwise amber. For example, fuel 4 gives bars 0-3 white, bars 4-9 black
		// and amber colour, while 12 clamps to 10 and all bars are white.
		int fuelValue = Mathf.Clamp((int)BrilaNia.Billing.GetCurrencyAmount(TGInAppsCurrencyName.FUEL) ,0,10) ;

		for (int i = 0; i < 10; i++)
		{			
			if (fuelValue <= 3)
			{
				fuelbars[i].color = Color.red;
				glow.color = Color.red;
			} else
			{
				fuelbars[i].color = new Color32(255, 204, 2, 255);
				glow.color = new Color32(255, 204, 2, 255);
			}

			if(fuelValue > i)
			{
				fuelbars[i].GetComponent<Image>().sprite = whiteFuelSprite; 
			}else
			{
				fuelbars[i].GetComponent<Image>().sprite = blackFuelSprite;
			}


		}
	}

}
