/*
 * Shows an unlock message when a purchase completes for a bundle in the airplane family list. It
 * listens to the billing purchase event only while enabled.
 */
using UnityEngine;
using TMPro;

public class AirplaneBoughtCallBack : MonoBehaviour
{

	public TextMeshProUGUI txt;

	public GameObject MessageScreen;

	string[] AirplaneFamily = new string[15]{"cezna172", "leerjet","arbus320","arbus380","baron","b747","b757","b777","embrear170","embrear190","ww1fighters","ww2fighters","modernfighters","uavdrones","spaceshuttle"};

	void OnEnable()
	{
		BrilaNia.Billing.onPurchasedInApp += Billing_onPurchasedInApp;
	}
	void Billing_onPurchasedInApp(string obj)
	{
		for(int i = 0; i < TGInApps.INAPPS.Length;i++)
		{
			for(int j = 0; j< AirplaneFamily.Length;j++)
			{
				// A match needs the bought bundle to have an in-app entry and to be in the family
				// list. break leaves only the inner loop.
				if (TGInApps.INAPPS[i].bundle == obj && TGInApps.INAPPS[i].bundle == AirplaneFamily[j])
				{
					txt.text = TGInApps.INAPPS[i].title + " Family\nis now unlocked";
					MessageScreen.SetActive(true);
					break;
				}
			}
		}
	}

	void OnDisable()
	{
		if(BrilaNia.Billing != null)
			BrilaNia.Billing.onPurchasedInApp -= Billing_onPurchasedInApp; 
	}
}
