// Stand-in for the Unibill store SDK: the shipped item list with its prices, and a store that takes no payment.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>How the biller came up.</summary>
public enum UnibillState
{
	SUCCESS,
	CRITICAL_ERROR
}

/// <summary>An item of the store's list, with its price in the store's currency.</summary>
public class PurchasableItem
{
	public string Id { get; private set; }
	public string localizedTitle { get; private set; }
	public string localizedDescription { get; private set; }
	public decimal priceInLocalCurrency { get; private set; }
	public string isoCurrencySymbol { get; private set; }
	public bool AvailableToPurchase { get; private set; }

	/// <summary>The price as shown: the currency symbol, then the price with two decimals.</summary>
	public string localizedPriceString
	{
		get { return isoCurrencySymbol + priceInLocalCurrency.ToString("0.00", CultureInfo.InvariantCulture); }
	}

	public PurchasableItem(string id, decimal price = 0m, string currencySymbol = "", string title = "", string description = "", bool availableToPurchase = true)
	{
		Id = id ?? string.Empty;
		priceInLocalCurrency = price;
		isoCurrencySymbol = currencySymbol ?? string.Empty;
		localizedTitle = title ?? string.Empty;
		localizedDescription = description ?? string.Empty;
		AvailableToPurchase = availableToPurchase;
	}
}

/// <summary>A completed purchase.</summary>
public class PurchaseEvent
{
	public PurchasableItem PurchasedItem { get; private set; }

	public PurchaseEvent(PurchasableItem item)
	{
		PurchasedItem = item;
	}
}

/// <summary>A purchase that did not go through, with why.</summary>
public class PurchaseFailedEvent
{
	public PurchasableItem PurchasedItem { get; private set; }
	public string Reason { get; private set; }
	public string Message { get; private set; }

	public PurchaseFailedEvent(PurchasableItem item, string reason, string message)
	{
		PurchasedItem = item;
		Reason = reason;
		Message = message;
	}
}

/// <summary>
/// The store. Initialise reads the item list from the data file unibillInventory, one item a
/// line: id, price (invariant culture, such as 1.99), currency symbol, title and description,
/// separated by tabs; blank lines and lines starting with '#' are skipped. It then raises
/// onBillerReady, with CRITICAL_ERROR when the file is missing. The store takes no payment: a
/// purchase raises onPurchaseFailed and nothing is bought; a restore finds nothing to restore.
/// The callbacks are plain static delegate fields.
/// </summary>
public static class Unibiller
{
	public static Action<UnibillState> onBillerReady;
	public static Action<bool> onTransactionsRestored;
	public static Action<PurchaseFailedEvent> onPurchaseFailed;
	public static Action<PurchaseEvent> onPurchaseCompleteEvent;
	public static Action<PurchasableItem> onPurchaseDeferred;

	static PurchasableItem[] s_Items = new PurchasableItem[0];

	public static PurchasableItem[] AllPurchasableItems
	{
		get { return s_Items; }
	}

	/// <summary>Loads the item list (plus any items given here) and reports the state.</summary>
	public static void Initialise(IList<PurchasableItem> runtimeItems)
	{
		TextAsset inventory = Resources.Load<TextAsset>("unibillInventory");
		if (inventory == null)
		{
			Debug.LogError("Unibill: the item list unibillInventory is missing.");
			s_Items = new PurchasableItem[0];
			if (onBillerReady != null)
			{
				onBillerReady(UnibillState.CRITICAL_ERROR);
			}
			return;
		}

		List<PurchasableItem> items = Parse(inventory.text);
		if (runtimeItems != null)
		{
			items.AddRange(runtimeItems);
		}
		s_Items = items.ToArray();
		if (onBillerReady != null)
		{
			onBillerReady(UnibillState.SUCCESS);
		}
	}

	static List<PurchasableItem> Parse(string text)
	{
		List<PurchasableItem> items = new List<PurchasableItem>();
		string[] lines = text.Split('\n');
		for (int n = 0; n < lines.Length; n++)
		{
			string line = lines[n].TrimEnd('\r');
			if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
			{
				continue;
			}
			string[] fields = line.Split('\t');
			decimal price;
			if (fields.Length < 2 || fields[0].Trim().Length == 0
				|| !decimal.TryParse(fields[1].Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out price))
			{
				Debug.LogError("Unibill: unibillInventory line " + (n + 1) + " is not id<TAB>price<TAB>symbol<TAB>title<TAB>description.");
				continue;
			}
			items.Add(new PurchasableItem(fields[0].Trim(), price,
				fields.Length > 2 ? fields[2].Trim() : string.Empty,
				fields.Length > 3 ? fields[3].Trim() : string.Empty,
				fields.Length > 4 ? fields[4].Trim() : string.Empty));
		}
		return items;
	}

	/// <summary>The item with that id, else the one whose id ends in the same last dot-separated part.</summary>
	static PurchasableItem Find(string id)
	{
		foreach (PurchasableItem item in s_Items)
		{
			if (item.Id == id)
			{
				return item;
			}
		}
		string key = LastPart(id);
		foreach (PurchasableItem item in s_Items)
		{
			if (LastPart(item.Id) == key)
			{
				return item;
			}
		}
		return null;
	}

	static string LastPart(string id)
	{
		string[] parts = (id ?? string.Empty).Split('.');
		return parts[parts.Length - 1];
	}

	/// <summary>No payment is taken here: the purchase fails and the item is not bought.</summary>
	public static void initiatePurchase(string purchasableId, string developerPayload)
	{
		PurchasableItem item = Find(purchasableId);
		PurchaseFailedEvent failed = item == null
			? new PurchaseFailedEvent(new PurchasableItem(purchasableId, 0m, string.Empty, string.Empty, string.Empty, false), "UNKNOWN_ITEM", "No such item in the store's list.")
			: new PurchaseFailedEvent(item, "NOT_PAID", "This store takes no payment; the item is not bought.");
		Debug.Log("Unibill: purchase of " + purchasableId + " not made: " + failed.Message);
		if (onPurchaseFailed != null)
		{
			onPurchaseFailed(failed);
		}
	}

	/// <summary>Nothing was ever bought here, so nothing is restored; the restore itself succeeds.</summary>
	public static void restoreTransactions()
	{
		if (onTransactionsRestored != null)
		{
			onTransactionsRestored(true);
		}
	}
}
