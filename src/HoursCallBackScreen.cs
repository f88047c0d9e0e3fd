/*
 * While enabled, thanks the player after buying an in-app bundle whose name contains packhour,
 * with its currency amount as hours. For example, an amount of 5 shows +5h.
 */
using UnityEngine;
using TMPro;

public class HoursCallBackScreen : MonoBehaviour
{

	public TextMeshProUGUI txt;

	public PilotMessageBox MessageScreen;

	void OnEnable()
	{
		BrilaNia.Billing.onPurchasedInApp += Billing_onPurchasedInApp;
	}
	void Billing_onPurchasedInApp(string bundle)
	{
		for(int i = 0; i < TGInApps.INAPPS.Length;i++)
		{
			if (TGInApps.INAPPS[i].bundle == bundle && bundle.Contains("packhour"))
			{
				MessageScreen.ShowMessage("Thanks for your purchase\n+" +TGInApps.INAPPS [i].currencyPurchaseAmount +"h.");
				break;
			}
		}
	}

	void OnDisable()
	{
		if(BrilaNia.Billing != null)
			BrilaNia.Billing.onPurchasedInApp -= Billing_onPurchasedInApp; 
	}
}
