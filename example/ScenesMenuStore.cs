// The menu scene, its store outcomes: hours balance and buy-hours window, aircraft unlocked by flight hours, fuel
// bars and buy-fuel window, offers window, purchase messages, edition marks.
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		/// <summary>The flight hours each hours-promo aircraft asks before it unlocks for free.</summary>
		static readonly (string bundle, float hours)[] HoursPromos = { ("baron", 10f), ("leerjet", 20f), ("embrear170", 30f) };

		static void BuildMenuStoreOutcomes(Transform c, FlightMissionScrollManager list, FlyNowPressed flyNow, PilotMessageBox pilotMessage, ButtonBackScript back)
		{
			Transform store = c.Find("Store"), families = c.Find("Families");

			MenuHoursCheck hours = UI<MenuHoursCheck>("Hours", c);
			hours.HoursTxt = Tmp("Text", hours.transform);
			hours.gameObject.AddComponent<Button>().onClick.AddListener(hours.ShowHoursObj);
			hours.gameObject.AddComponent<DisableIfPremium>();
			hours.buyHoursObject = Window("WINDOW_BUY_HOURS", c, hours.CloseHoursObj, back);
			foreach (TGInAppPurchase inapp in TGInApps.INAPPS)
				if (inapp.currencyName == TGInAppsCurrencyName.HOURS) store.Find(inapp.bundle).SetParent(hours.buyHoursObject.transform, false);
			hours.buyHoursObject.SetActive(false);
			back.unlockAirplaneWithHoursButton.AddComponent<Button>().onClick.AddListener(hours.ShowHoursObj);

			PromoItemsBehaviour[] promos = new PromoItemsBehaviour[HoursPromos.Length];
			for (int i = 0; i < promos.Length; i++)
			{
				promos[i] = UI<PromoItemsBehaviour>(HoursPromos[i].bundle + "-Promo", families.Find(HoursPromos[i].bundle));
				promos[i].requiredHours = HoursPromos[i].hours;
				promos[i].messageBox = pilotMessage;
			}
			list.promoItems = flyNow.promoItemsBehaviours = promos;
			AirplanesTypesScrollManager types = c.GetComponentInChildren<AirplanesTypesScrollManager>(true);
			if (types != null) types.hoursPromoItems = Array.ConvertAll(promos, p => p.gameObject);

			FuelManager fuel = UI<FuelManager>("Fuel", c);
			fuel.glow = UI<RawImage>("Glow", fuel.transform);
			fuel.fuelbars = new Image[10];
			for (int i = 0; i < fuel.fuelbars.Length; i++) fuel.fuelbars[i] = UI<Image>("Bar" + (i + 1), fuel.transform);
			fuel.whiteFuelSprite = BlankSprite("FuelFull");
			fuel.blackFuelSprite = BlankSprite("FuelEmpty");
			fuel.airplanetype = types;
			fuel.fuelPurchaseOptions = flyNow.buyFuelWindow = Window("WINDOW_BUY_FUEL", c, null);
			Button("BuyFuel", fuel.fuelPurchaseOptions.transform, fuel.StartBuyFuel);
			Button("WatchVideo", fuel.fuelPurchaseOptions.transform, fuel.ShowRewarded);
			fuel.fuelPurchaseOptions.SetActive(false);

			Obj("UIBitmapFontController").AddComponent<UIBitmapFontController>();
			OffersManager offers = back.buttonOffers.AddComponent<OffersManager>();
			offers.gameObject.AddComponent<HideIfPremium>();
			offers.windowOffers = Window("WINDOW_OFFERS", c, offers.OnCloseOffers, back);
			offers.gameObject.AddComponent<Button>().onClick.AddListener(() => { offers.windowOffers.SetActive(true); offers.OnOpenOffers(); });
			List<UIBitmapFont> texts = new List<UIBitmapFont>();
			foreach (TGInAppPurchase pack in TGInApps.INAPPS)
			{
				if (Array.Find(TGInApps.INAPPS, item => item.includeOn != null && Array.IndexOf(item.includeOn, pack.bundle) >= 0) == null) continue;
				Transform item = store.Find(pack.bundle);
				item.SetParent(offers.windowOffers.transform, false);
				texts.Add(UI<UIBitmapFont>("Text", UI("Discount", item).transform));
			}
			offers.offersText = texts.ToArray();
			offers.windowOffers.SetActive(false);
			store.Find("premiumclub").gameObject.AddComponent<HideIfPremium>();

			Transform messages = UI("PurchaseMessages", c).transform;
			AirplaneBoughtCallBack bought = messages.gameObject.AddComponent<AirplaneBoughtCallBack>();
			bought.MessageScreen = Window("WINDOW_AIRPLANE_BOUGHT", c, null, back);
			bought.txt = Tmp("Text", bought.MessageScreen.transform);
			bought.MessageScreen.SetActive(false);
			messages.gameObject.AddComponent<HoursCallBackScreen>().MessageScreen = pilotMessage;
			Button("Close", pilotMessage.transform, () => pilotMessage.gameObject.SetActive(false));

			UnlockAllMissions unlockAll = list.unlockMisionsButton.AddComponent<UnlockAllMissions>();
			unlockAll.missionScrollManager = list;
			unlockAll.familyScrollContent = families;
		}

		/// <summary>A window of the menu with its close button (which also calls onClose, if any); with the back
		/// button given, the window goes on its stack of opened windows and its close button closes the top one.</summary>
		static GameObject Window(string name, Transform parent, Action onClose, ButtonBackScript back = null)
		{
			GameObject window = UI(name, parent);
			if (back != null) window.AddComponent<DeviceBackButton>();
			Button("Close", window.transform, () =>
			{
				if (back != null) back.CloseClick(); else window.SetActive(false);
				if (onClose != null) onClose();
			});
			return window;
		}

		/// <summary>The GPS map's button that buys every flight (named after its store item) and the edit button it gives
		/// way to; in the menu, the map goes on the back stack, and closing it goes back to the main screen.</summary>
		static void BuildGpsMenuParts(GameObject root, GPSMissionsManager gps)
		{
			root.AddComponent<DeviceBackButton>().SpecialExit = true;
			gps.buyMissionsButton.name = "unlockmissions";
			TGMenuItemButton item = gps.buyMissionsButton.AddComponent<TGMenuItemButton>();
			gps.buyMissionsButton.AddComponent<Button>().onClick.AddListener(item.OnButtonPressed);
			GPSUnlockMissions unlock = gps.buyMissionsButton.AddComponent<GPSUnlockMissions>();
			unlock.editMissionButton = UI("EditMission", gps.buyMissionsButton.transform.parent);
			unlock.editMissionButton.SetActive(false);
		}
	}
}
