/*
 * Shows the player's remaining flight hours from the billing currency, formatted by TGGameManager,
 * and keeps the label current through currency updates until destroyed. A NaN amount leaves the
 * text unchanged. The purchase panel opens only outside Play Store builds and hides the banner ad;
 * CloseHoursObj shows the banner again.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class MenuHoursCheck : MonoBehaviour {

    public TextMeshProUGUI HoursTxt;
    public GameObject buyHoursObject;

    // Use this for initialization
    void Start () {

		float currencyAmmount = BrilaNia.Billing.GetCurrencyAmount (TGInAppsCurrencyName.HOURS);
		if(!float.IsNaN(currencyAmmount))
		{
			HoursTxt.text = TGGameManager.GetFormattedTime(BrilaNia.Billing.GetCurrencyAmount(TGInAppsCurrencyName.HOURS));
		}
		BrilaNia.Billing.onUpdateCurrency += CheckCurrency;
    }
	
	public void CloseHoursObj()
    {
        BrilaNia.Ads.ShowBanner();

    }

    public void ShowHoursObj()
    {
        if (TGBuildConfig.BUILD_TYPE != TGBuildType.PlayStore)
        {
            buyHoursObject.SetActive(true);
            BrilaNia.Ads.HideBanner();

        }
    }
		
    private void CheckCurrency(TGInAppsCurrencyName currency, float value)
    {
        if (currency == TGInAppsCurrencyName.HOURS && !float.IsNaN(value))
        {
            HoursTxt.text = TGGameManager.GetFormattedTime(value);
        }
    }

    private void OnDestroy()
    {
        BrilaNia.Billing.onUpdateCurrency -= CheckCurrency;
    }

}
