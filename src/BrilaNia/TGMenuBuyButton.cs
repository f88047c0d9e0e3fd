/*
 * The menu's buy/play button. The selected menu item hands it its bundle; pressed, an owned item raises
 * onPlayPressed (which starts the flight) and one not owned starts its purchase.
 */
using System;
using UnityEngine;

public class TGMenuBuyButton : MonoBehaviour {

	public static event Action<string> onPlayPressed;

	string inAppBundle;

	public void SetInApp(string bundle) {
		inAppBundle = bundle;
	}

	public void OnButtonPressed() {
		if (BrilaNia.Billing.IsPurchased(inAppBundle)) {
			if (onPlayPressed != null) {
				onPlayPressed(inAppBundle);
			}
		} else {
			BrilaNia.Billing.StartItemPurchase(inAppBundle);
		}
	}
}
