/*
 * Defines the in-app purchase catalog as one static array of TGInAppPurchase entries, plus a small
 * data class that some entries attach to mark themselves as aircraft. In array order, the entries
 * are single aircraft families, then multi-family packs, then mission unlocks, then consumable
 * fuel and flight-hour packs. Aircraft entries point to the packs that contain them through
 * includeOn, using the packs' bundle strings, so those string values must match across entries.
 * Several purchased flags and one purchase type are computed from TGBuildConfig when the array is
 * built, so the same catalog gives different starting ownership per build type and platform.
 */
using UnityEngine;

/// <summary>
/// Extra per-entry data carried in customData. In this catalog every entry that sets it also sets
/// airplane to true and uses a maxdistance of 0, 1 or 2; for example cezna172 and baron use 0,
/// leerjet and arbus320 use 1, and the Boeing families use 2.
/// </summary>
public class TGInAppsCustomData
{
	/// <summary>
	/// Defaults to false, so a customData object created without setting it does not mark its entry
	/// as an aircraft.
	/// </summary>
	public bool airplane = false;
	/// <summary>
	/// Defaults to -1, outside the 0 to 2 range this catalog assigns, so an instance that never
	/// sets it can be told apart from one set to 0.
	/// </summary>
	public int maxdistance = -1;
}

/// <summary>
/// Holds the catalog as static state only; there are no methods here, so any code that reads or
/// changes entries works on the shared INAPPS array directly.
/// </summary>
public static class TGInApps
{
	/// <summary>
	/// Built once by the static initializer the first time TGInApps is touched, so the
	/// TGBuildConfig checks inside it are evaluated then and not again. The field is public and not
	/// readonly, so both the array reference and its entries' fields can be changed at run time by
	/// other code. Each includeOn value names another entry's bundle, such as packvip, packarbus or
	/// packall, so renaming a bundle means changing every includeOn that refers to it. Tier values
	/// are strings, not numbers. Only fullfuel sets a currencyStartAmount; the hour packs set just
	/// a purchase amount, from 5 to 100.
	/// </summary>
	public static TGInAppPurchase[] INAPPS = {



		new TGInAppPurchase {
			// Bundle packall appears in the includeOn of every aircraft family except cezna172,
			// and also in premiumclub's includeOn, so it is referenced by more entries than any
			// other pack. It starts purchased only in Premium builds. premiumclub starts purchased
			// in any build that is not Free, and its type becomes Consumable when the platform is
			// Apple_iOS. cezna172 is the only entry set purchased unconditionally, while leerjet,
			// baron and embrear170 start purchased in Paid builds. Entries that do not set
			// purchased keep the field's default.
			bundle = "packall",
			title = "Unlocks all aircraft!",
			description = "Get all aircraft! Nice Fly!",
			purchaseType = TGPurchaseType.NonConsumable,
			tier = "51",
			purchased = (TGBuildConfig.BUILD_TYPE == TGBuildType.Premium)

		},

		new TGInAppPurchase {
			bundle = "premiumclub",
			title = "Premium Club - Unlimited Fuel and no more Ads!",
			description = "Join now our Premium Club for unlimited fuel amount and remove all in-game ads!",
			purchaseType = (TGBuildConfig.BUILD_PLATFORM == TGPlatformTarget.Apple_iOS) ? TGPurchaseType.Consumable : TGPurchaseType.NonConsumable,
			tier = "2",
			includeOn = new string[]{ "packall"},
			purchased = TGBuildConfig.BUILD_TYPE != TGBuildType.Free
		},

		new TGInAppPurchase {
			bundle = "cezna172",
			title = "All Cessna 172",
			description = "Includes Cessna 172 aircraft family",
			purchaseType = TGPurchaseType.NonConsumable,
			purchased = true,
			tier = "10",
			customData = new TGInAppsCustomData {
				airplane = true,
				maxdistance = 0
			}
		},

		new TGInAppPurchase {
			bundle = "leerjet",
			title = "All Learjet",
			description = "Includes Learjet family aircraft",
			purchaseType = TGPurchaseType.NonConsumable,
			tier = "4",
			purchased = (TGBuildConfig.BUILD_TYPE == TGBuildType.Paid),
			includeOn = new string[]{ "packvip",  "packall" },
			customData = new TGInAppsCustomData {
				airplane = true,
				maxdistance = 1
			}
		},

		new TGInAppPurchase {
			bundle = "arbus320",
			title = "All Airbus 320",
			description = "Includes all Airbus 320 family aircraft",
			purchaseType = TGPurchaseType.NonConsumable,
			tier = "10",
			includeOn = new string[]{ "packarbus",  "packall" },
			customData = new TGInAppsCustomData {
				airplane = true,
				maxdistance = 1
			}
		},


		new TGInAppPurchase {
			bundle = "arbus380",
			title = "All Airbus 380",
			description = "Includes all Airbus 380 family aircraft",
			purchaseType = TGPurchaseType.NonConsumable,
			tier = "13",
			includeOn = new string[]{ "packarbus",  "packall" },
			customData = new TGInAppsCustomData {
				airplane = true,
				maxdistance = 2
			}
		},

		new TGInAppPurchase {
			bundle = "baron",
			title = "All Baron G58",
			description = "Includes Baron G58 aircraft",
			purchaseType = TGPurchaseType.NonConsumable,
			tier = "2",
			purchased = (TGBuildConfig.BUILD_TYPE == TGBuildType.Paid),
			includeOn = new string[]{ "packvip",  "packall" },
			customData = new TGInAppsCustomData {
				airplane = true,
				maxdistance = 0
			}
		},

		new TGInAppPurchase {
			bundle = "b747",
			title = "All Boeing 747",
			description = "Includes Boeing 747 Family",
			purchaseType = TGPurchaseType.NonConsumable,
			tier = "10",
			includeOn = new string[]{ "packboing",  "packall" },
			customData = new TGInAppsCustomData {
				airplane = true,
				maxdistance = 2
			}
		},

		new TGInAppPurchase {
			bundle = "b757",
			title = "All Boeing 757",
			description = "Includes Boeing 757 Family",
			purchaseType = TGPurchaseType.NonConsumable,
			tier = "7",
			includeOn = new string[]{ "packboing",  "packall" },
			customData = new TGInAppsCustomData {
				airplane = true,
				maxdistance = 2
			}
		},

		new TGInAppPurchase {
			bundle = "b777",
			title = "All Boeing 777",
			description = "Includes Boeing 777 Family",
			purchaseType = TGPurchaseType.NonConsumable,
			tier = "10",
			includeOn = new string[]{ "packboing",  "packall" },
			customData = new TGInAppsCustomData {
				airplane = true,
				maxdistance = 2
			}
		},

		new TGInAppPurchase {
			bundle = "embrear170",
			title = "All Embraer 170",
			description = "Includes Embraer 170 aircraft family",
			purchaseType = TGPurchaseType.NonConsumable,
			tier = "5",
			purchased = (TGBuildConfig.BUILD_TYPE == TGBuildType.Paid),
			includeOn = new string[]{ "packembrear",  "packall" },
			customData = new TGInAppsCustomData {
				airplane = true,
				maxdistance = 1
			}
		},

		new TGInAppPurchase {
			bundle = "embrear190",
			title = "All Embraer 190",
			description = "Includes Embraer 190 aircraft family",
			purchaseType = TGPurchaseType.NonConsumable,
			tier = "7",
			includeOn = new string[]{ "packembrear",  "packall" },
			customData = new TGInAppsCustomData {
				airplane = true,
				maxdistance = 1
			}
		},

		new TGInAppPurchase {
			bundle = "ww1fighters",
			title = "All WWI Fighters",
			description = "Includes World War I Fighters",
			purchaseType = TGPurchaseType.NonConsumable,
			tier = "7",
			includeOn = new string[]{ "packfighters",  "packall" },
			customData = new TGInAppsCustomData {
				airplane = true,
				maxdistance = 0
			}
		},

		new TGInAppPurchase {
			bundle = "ww2fighters",
			title = "All WWII Fighters",
			description = "Includes World War II Fighters",
			purchaseType = TGPurchaseType.NonConsumable,
			tier = "10",
			includeOn = new string[]{ "packfighters",  "packall" },
			customData = new TGInAppsCustomData {
				airplane = true,
				maxdistance = 1
			}
		},

		new TGInAppPurchase {
			bundle = "modernfighters",
			title = "All Modern Fighters",
			description = "Includes Modern Fighters",
			purchaseType = TGPurchaseType.NonConsumable,
			tier = "20",
			includeOn = new string[]{ "packfighters",  "packall" },
			customData = new TGInAppsCustomData {
				airplane = true,
				maxdistance = 2
			}
		},

		new TGInAppPurchase {
			bundle = "uavdrones",
			title = "All Drones",
			description = "Includes Unmanned Aircraft Vehicles Family",
			purchaseType = TGPurchaseType.NonConsumable,
			tier = "3",
			includeOn = new string[]{ "packspecial", "packall"},
			customData = new TGInAppsCustomData {
				airplane = true,
				maxdistance = 2
			}
		},

		new TGInAppPurchase {
			bundle = "spaceshuttle",
			title = "All Space Shuttle",
			description = "Includes Space Shuttle aircraft family",
			purchaseType = TGPurchaseType.NonConsumable,
			tier = "5",
			includeOn = new string[]{ "packspecial", "packall"},
			customData = new TGInAppsCustomData {
				airplane = true,
				maxdistance = 2
			}
		},

		new TGInAppPurchase {
			bundle = "packfighters",
			title = "All Fighters Aircraft",
			description = "Includes All Fighters Aircraft",
			purchaseType = TGPurchaseType.NonConsumable,
			tier = "25"
		},

		new TGInAppPurchase {
			bundle = "packarbus",
			title = "All Airbus Aircraft",
			description = "Includes All Airbus Aircraft",
			purchaseType = TGPurchaseType.NonConsumable,
			tier = "20"
		},

		new TGInAppPurchase {
			bundle = "packboing",
			title = "All Boeing Aircraft",
			description = "Includes All Boeing Aircraft",
			purchaseType = TGPurchaseType.NonConsumable,
			tier = "20"
		},

		new TGInAppPurchase {
			bundle = "packembrear",
			title = "All Embraer Aircraft",
			description = "Includes All Embraer Aircraft",
			purchaseType = TGPurchaseType.NonConsumable,
			tier = "9"
		},

		new TGInAppPurchase {
			bundle = "packspecial",
			title = "All Drones and Space Shuttles",
			description = "Includes Drones and Space Shuttle aircraft",
			purchaseType = TGPurchaseType.NonConsumable,
			tier = "6"
		},

		new TGInAppPurchase {
			bundle = "packvip",
			title = "All Learjet and Baron G58 Aircraft",
			description = "Includes All Learjet and Baron G58 aircraft",
			purchaseType = TGPurchaseType.NonConsumable,
			tier = "5"
		},

		//Unlock all missions
		new TGInAppPurchase {
			bundle = "unlockmissions",
			title = "Unlocks now all flights!",
			description = "Unlocks all flights",
			purchaseType = TGPurchaseType.NonConsumable,
			purchased = (TGBuildConfig.BUILD_TYPE == TGBuildType.Premium),
			tier = "5"
		},

		//New unlock missions for free session
		new TGInAppPurchase {
			bundle = "unlockfsmissions",
			title = "Unlocks all missions now!",
			description = "Unlocks all missions",
			purchaseType = TGPurchaseType.NonConsumable,
			tier = "5",
			purchased = (TGBuildConfig.BUILD_TYPE == TGBuildType.Premium)
		},

		new TGInAppPurchase {
			bundle = "fullfuel",
			title = "Restore Fuel",
			description = "Restore your fuel",
			purchaseType = TGPurchaseType.Consumable,
			tier = "2",
			currencyStartAmount = 10f,
			currencyPurchaseAmount = 10f,
			currencyName = TGInAppsCurrencyName.FUEL
		},

		new TGInAppPurchase {
			bundle = "packhoursone",
			title = "5 flight hours",
			description = "Earn 5 flight hours",
			purchaseType = TGPurchaseType.Consumable,
			tier = "2",
			currencyPurchaseAmount = 5.0f,
			currencyName = TGInAppsCurrencyName.HOURS
		},

		new TGInAppPurchase {
			bundle = "packhourstwo",
			title = "10 flight hours",
			description = "Earn 10 flight hours",
			purchaseType = TGPurchaseType.Consumable,
			tier = "3",
			currencyPurchaseAmount = 10.0f,
			currencyName = TGInAppsCurrencyName.HOURS
		},

		new TGInAppPurchase {
			bundle = "packhoursthree",
			title = "20 flight hours",
			description = "Earn 20 flight hours",
			purchaseType = TGPurchaseType.Consumable,
			tier = "5",
			currencyPurchaseAmount = 20.0f,
			currencyName = TGInAppsCurrencyName.HOURS
		},

		new TGInAppPurchase {
			bundle = "packhoursfour",
			title = "45 flight hours",
			description = "Earn 45 flight hours",
			purchaseType = TGPurchaseType.Consumable,
			tier = "10",
			currencyPurchaseAmount = 45.0f,
			currencyName = TGInAppsCurrencyName.HOURS
		},

		new TGInAppPurchase {
			bundle = "packhoursfive",
			title = "100 flight hours",
			description = "Earn 100 flight hours",
			purchaseType = TGPurchaseType.Consumable,
			tier = "20",
			currencyPurchaseAmount = 100.0f,
			currencyName = TGInAppsCurrencyName.HOURS
		}




	};
}
