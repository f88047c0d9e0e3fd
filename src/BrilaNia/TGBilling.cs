/*
 * The game's purchase and currency ledger, on the persistent BrilaNia object. Purchases of non-consumable
 * items are kept in PlayerPrefs; an item also counts as bought when a pack named in its includeOn is.
 * Purchases go to the store through TGUnibill, which reports the store's prices back (UpdateInAppPrice,
 * then ReceivedInApps, heard also by a screen that opens later) and completed purchases (SetPurchasedInApp).
 * Currencies start at the catalogue's currencyStartAmount and are kept in PlayerPrefs.
 */
using System;
using UnityEngine;

public class TGBilling : MonoBehaviour {

	public event Action<string> onPurchasedInApp;
	/// <summary>Raised when the store's prices are in; a listener that comes after that hears it at once.</summary>
	public event Action onReceivedInApps {
		add {
			receivedInApps += value;
			if (pricesReceived) {
				value();
			}
		}
		remove { receivedInApps -= value; }
	}
	Action receivedInApps;
	bool pricesReceived;
	public event Action<TGInAppsCurrencyName, float> onUpdateCurrency;

	const string PURCHASED_KEY = "TGBILLING_PURCHASED_";
	const string CURRENCY_KEY = "TGBILLING_CURRENCY_";

	TGUnibill unibill;

	void Awake() {
		unibill = GetComponent<TGUnibill>();

		foreach (TGInAppPurchase inapp in TGInApps.INAPPS) {
			if (PlayerPrefs.GetInt(PURCHASED_KEY + inapp.bundle) == 1) {
				inapp.purchased = true;
			}
		}
		foreach (TGInAppPurchase inapp in TGInApps.INAPPS) {
			inapp.purchased = IsPurchased(inapp.bundle);
		}
	}

	TGInAppPurchase FindInApp(string bundle) {
		foreach (TGInAppPurchase inapp in TGInApps.INAPPS) {
			if (inapp.bundle == bundle) {
				return inapp;
			}
		}
		return null;
	}

	public bool IsPurchased(string bundle) {
		TGInAppPurchase inapp = FindInApp(bundle);
		if (inapp == null) {
			return false;
		}
		if (inapp.purchased) {
			return true;
		}
		if (inapp.includeOn != null) {
			foreach (string pack in inapp.includeOn) {
				if (pack != bundle && IsPurchased(pack)) {
					return true;
				}
			}
		}
		return false;
	}

	public void StartItemPurchase(string bundle) {
		unibill.StartUnibillPurchase(TGBuildConfig.FULL_BUNDLE_ID + "." + bundle);
	}

	public void RestorePurchases() {
		unibill.RestorePurchases();
	}

	/// <summary>
	/// A non-consumable item is marked owned and kept across runs, and so are the items it includes as a
	/// pack; an item with a currency credits its amount. Listeners hear of each item that became owned.
	/// </summary>
	public void SetPurchasedInApp(TGInAppPurchase inapp) {
		if (inapp.purchaseType == TGPurchaseType.NonConsumable) {
			PlayerPrefs.SetInt(PURCHASED_KEY + inapp.bundle, 1);
			PlayerPrefs.Save();
		}

		if (inapp.currencyName != TGInAppsCurrencyName.NONE) {
			AddCurrencyAmount(inapp.currencyName, inapp.currencyPurchaseAmount);
		}

		if (inapp.purchaseType != TGPurchaseType.NonConsumable) {
			if (onPurchasedInApp != null) {
				onPurchasedInApp(inapp.bundle);
			}
			return;
		}

		inapp.purchased = true;
		if (onPurchasedInApp != null) {
			onPurchasedInApp(inapp.bundle);
		}

		foreach (TGInAppPurchase item in TGInApps.INAPPS) {
			if (!item.purchased && IsPurchased(item.bundle)) {
				item.purchased = true;
				if (onPurchasedInApp != null) {
					onPurchasedInApp(item.bundle);
				}
			}
		}
	}

	public void UpdateInAppPrice(string bundle, string title, string description, string priceText, float price, bool available) {
		TGInAppPurchase inapp = FindInApp(bundle);
		if (inapp == null) {
			return;
		}
		if (!string.IsNullOrEmpty(title)) {
			inapp.title = title;
		}
		if (!string.IsNullOrEmpty(description)) {
			inapp.description = description;
		}
		inapp.priceText = priceText;
		inapp.price = price;
		inapp.availableToPurchase = available;
	}

	/// <summary>
	/// With every price in: each pack's items price (the items whose includeOn names it, bought apart) and
	/// its discount against its own price.
	/// </summary>
	public void ReceivedInApps(string currencySymbol) {
		foreach (TGInAppPurchase pack in TGInApps.INAPPS) {
			float itemsPrice = 0f;
			foreach (TGInAppPurchase item in TGInApps.INAPPS) {
				if (item.includeOn != null && Array.IndexOf(item.includeOn, pack.bundle) >= 0) {
					itemsPrice += item.price;
				}
			}
			if (itemsPrice <= 0f) {
				continue;
			}
			pack.packItemsPrice = itemsPrice;
			pack.packDiscount = Mathf.Clamp01(1f - pack.price / itemsPrice);
			pack.packItemsPriceText = currencySymbol + itemsPrice.ToString("N2");
			pack.packDiscountText = Mathf.RoundToInt(pack.packDiscount * 100f) + "% OFF";
		}

		pricesReceived = true;
		if (receivedInApps != null) {
			receivedInApps();
		}
	}

	public float GetCurrencyAmount(TGInAppsCurrencyName currency) {
		float startAmount = 0f;
		foreach (TGInAppPurchase inapp in TGInApps.INAPPS) {
			if (inapp.currencyName == currency && inapp.currencyStartAmount > startAmount) {
				startAmount = inapp.currencyStartAmount;
			}
		}
		return PlayerPrefs.GetFloat(CURRENCY_KEY + currency, startAmount);
	}

	public void SetCurrentyAmount(TGInAppsCurrencyName currency, float amount) {
		PlayerPrefs.SetFloat(CURRENCY_KEY + currency, amount);
		PlayerPrefs.Save();
		if (onUpdateCurrency != null) {
			onUpdateCurrency(currency, amount);
		}
	}

	public void AddCurrencyAmount(TGInAppsCurrencyName currency, float amount) {
		SetCurrentyAmount(currency, GetCurrencyAmount(currency) + amount);
	}

	public void ExpendCurrencyAmount(TGInAppsCurrencyName currency, float amount) {
		SetCurrentyAmount(currency, Mathf.Max(0f, GetCurrencyAmount(currency) - amount));
	}
}
