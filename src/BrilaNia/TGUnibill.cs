/*
 * Bridges Unibill to BrilaNia.Billing. On Start it persists across scenes, checks for the
 * unibillInventory resource, subscribes its handlers and initialises Unibill. When the biller is
 * ready, it reports each item's price and texts keyed by the last dot-separated part of its id,
 * then the currency symbol. Completed purchases are matched the same way against TGInApps.INAPPS.
 */
using UnityEngine;

#region Original Unibill Examples

public class TGUnibill : MonoBehaviour
{
	void Start () 
	{
		DontDestroyOnLoad(this.gameObject);

		// You can define your purchasable inventory within the inventory editor.
		if (Resources.Load ("unibillInventory") == null) 
		{
			Debug.LogError ("You must define your purchasable inventory within the inventory editor!");
			return;
		}

		// It is reccomended that you immediately initialise the purchasing system on startup.
		Unibiller.onBillerReady += this.onBillerReady;
		Unibiller.onTransactionsRestored += this.onTransactionsRestored;

		Unibiller.onPurchaseFailed += this.onFailed;
		Unibiller.onPurchaseCompleteEvent += this.onPurchased;
		Unibiller.onPurchaseDeferred += this.onDeferred;
		// Handlers are attached before Initialise so that callbacks raised by it reach them.
		Unibiller.Initialise (null);
	}


	void onBillerReady (UnibillState state)
	{
		if(state != UnibillState.CRITICAL_ERROR)
		{
			string iso_currency_code = string.Empty;

			foreach(PurchasableItem item in Unibiller.AllPurchasableItems)
			{
				string priceInLocalCurrency = item.priceInLocalCurrency.ToString();    

				float fVal = float.Parse(priceInLocalCurrency);

				// For example, an id a.b.coins100 splits into three parts, and the last one,
				// coins100, is the key passed on.
				string[] bundleParts = item.Id.Split('.');

				BrilaNia.Billing.UpdateInAppPrice	(bundleParts[bundleParts.Length-1],
					item.localizedTitle, 
					item.localizedDescription,
					item.localizedPriceString,
					fVal,
					item.AvailableToPurchase);
				
				// ReceivedInApps gets the symbol of the last item that has a non-empty one; it
				// stays empty if no item has one.
				if(item.isoCurrencySymbol != string.Empty)
					iso_currency_code = item.isoCurrencySymbol.Trim();

			}

			BrilaNia.Billing.ReceivedInApps(iso_currency_code);
		}	
	}

	void onTransactionsRestored (bool success)
	{
		Debug.Log ("Transactions restored.");
	}

	void onPurchased (PurchaseEvent e)
	{
		Debug.Log ("Purchase OK: " + e.PurchasedItem.Id);

		string[] bundleParts = e.PurchasedItem.Id.Split('.');

		string _inAppID = bundleParts[bundleParts.Length-1];

		foreach(TGInAppPurchase iap in TGInApps.INAPPS)
		{
			// Every entry whose bundle equals the key is marked purchased, not just the first.
			if(_inAppID == iap.bundle)
			{
				BrilaNia.Billing.SetPurchasedInApp(iap);	
			}
		}

	}

	void onDeferred (PurchasableItem item)
	{
		Debug.Log ("Purchase deferred blud: " + item.Id);
	}

	void onFailed (PurchaseFailedEvent e)
	{
		Debug.Log ("Purchase failed: " + e.Message + " -> " + e.Reason + " -> " + e.PurchasedItem.Id );
	}	

	public void StartUnibillPurchase(string fullBundleID)
	{	
		Debug.Log("START PURCHASE -> " + fullBundleID );
		
		Unibiller.initiatePurchase(fullBundleID, string.Empty);
	}


	public void RestorePurchases()
	{
		Unibiller.restoreTransactions();
	}

}

#endregion
