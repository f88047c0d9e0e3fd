// The menu scene: the store items, the families, the missions list.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		// ---- menu ----

		static void BuildMenu()
		{
			// The canvas's transform `c` is the parent of the menu's UI, and the sub-builders at
			// the end receive it.
			GameObject canvas = Canvas("Canvas");
			Transform c = canvas.transform;
			// The EventSystem is created with a null parent, outside the canvas.
			UI("EventSystem", null).AddComponent<EventSystem>();
			// The background music component and its AudioSource sit on the same object.
			Obj("MenuMusic").AddComponent<TGMenuBackgroundMusic>().gameObject.AddComponent<AudioSource>();

			TGMenuBuyButton buyButton = UI<TGMenuBuyButton>("FlyNow", c);
			buyButton.gameObject.AddComponent<Button>().onClick.AddListener(buyButton.OnButtonPressed);
			// `FlyNowPressed` shares the `FlyNow` object with the buy button, and later goes to
			// the missions list as `flyNowButton`.
			FlyNowPressed flyNow = buyButton.gameObject.AddComponent<FlyNowPressed>();
			flyNow.InAppPrice = Tmp("Price", buyButton.transform);
			flyNow.inAppPriceHeader = Tmp("PriceHeader", buyButton.transform);
			flyNow.Glow = UI<RawImage>("Glow", buyButton.transform);

			Transform families = UI("Families", c).transform;
			Transform store = UI("Store", c).transform;
			foreach (TGInAppPurchase inapp in TGInApps.INAPPS)
			{
				// An in-app counts as a family only if `customData` is non-null and `airplane` is
				// true. Such an item goes under `Families` and is linked to the Fly now button.
				// Any other item goes under `Store` with a null buy button.
				bool family = inapp.customData != null && inapp.customData.airplane;
				StoreItem(inapp.bundle, family ? families : store, family ? buyButton : null);
			}

			FlightMissionManager missions = Obj("MissionManager").AddComponent<FlightMissionManager>();
			// The missions text is loaded by the name `Missions` from a Resources folder.
			missions.missionTxtFile = Resources.Load<TextAsset>("Missions");
			FlightMissionScrollManager list = UI<FlightMissionScrollManager>("Missions", c);
			list.myRectTransform = list.GetComponent<RectTransform>();
			list.content = UI("Content", list.transform).transform;
			list.tgroup = list.content.gameObject.AddComponent<ToggleGroup>();
			list.missionManager = missions;
			// The template for each mission row is built by `BuildMissionButton`.
			list.missionButtonPrefab = EngineHost.Prefab(BuildMissionButton);
			list.unlockMisionsButton = UI("UnlockMissions", c);
			list.buyButton = buyButton;
			list.imageHoursToUnlock = UI("IMAGE_HOURS_TO_UNLOCK", c);
			// The text under the hours-to-unlock image is created but not stored anywhere.
			Tmp("Text", list.imageHoursToUnlock.transform);
			list.flyNowButton = flyNow;

			ButtonBackScript back = UI<ButtonBackScript>("Back", c);
			back.gameObject.AddComponent<Button>().onClick.AddListener(back.BackClick);
			back.buttonText = Tmp("Text", back.transform);
			back.ArrowImage = UI("Arrow", back.transform);
			back.standardMissionsScroll = list.gameObject;
			back.scrollAirplanesFamilies = families.gameObject;
			// The `AirplanesTypes` object must be assigned here, before `BuildMenuAircraft`, which
			// adds the types scroll manager onto it.
			back.scrollAirplanesTypes = UI("AirplanesTypes", c);
			back.buttonBuy = buyButton.gameObject;
			back.buttonOffers = UI("Offers", c);
			back.buttonMissions = UI("MissionsButton", c);
			back.clearTouches = UI("ClearTouches", c);
			back.UnlockAllMissionsButton = list.unlockMisionsButton;
			back.unlockAirplaneWithHoursButton = UI("UnlockWithHours", c);

			PilotMessageBox pilotMessage = UI<PilotMessageBox>("PilotMessage", c);
			pilotMessage.textmesh = Tmp("Text", pilotMessage.transform);
			// The pilot message starts hidden.
			pilotMessage.gameObject.SetActive(false);

			FlightMissionNewRoute newRoute = UI<FlightMissionNewRoute>("NewRoute", c);
			newRoute.gameObject.AddComponent<Button>().onClick.AddListener(newRoute.SwitchToNewRoute);
			newRoute.parent = canvas.GetComponent<RectTransform>();
			newRoute.backButton = back;
			newRoute.message = pilotMessage;
			newRoute.loadingMessage = UI("Loading", c);
			newRoute.loadingMessage.SetActive(false);
			// The back button learns about the new-route button only after that button exists.
			back.flightMissionNewRouteButton = newRoute.gameObject;
			// This order matters. The aircraft builder looks up `FlyNow` and `Missions` under `c`,
			// and both are created above.
			BuildMenuAircraft(c, back);
			BuildMenuSavedFlights(c);
			BuildMenuWeather(c);
			// The flight school builder receives the canvas GameObject rather than its transform.
			BuildMenuFlightSchool(canvas);
			BuildMenuStoreOutcomes(c, list, flyNow, pilotMessage, back);
			BuildMenuOptions(c, back);
		}

		/// <summary>A row of the missions list: flight, route, rewards, lock state, and its toggle.</summary>
		static GameObject BuildMissionButton()
		{
			// A mission row is made with a null parent, as the root of the template.
			GameObject root = UI("MissionButton", null);
			Transform t = root.transform;
			FlightMissionButton button = root.AddComponent<FlightMissionButton>();
			Toggle toggle = root.AddComponent<Toggle>();
			// Changing the row's Toggle calls `button.Toggled` with the new on/off value.
			toggle.onValueChanged.AddListener(button.Toggled);
			button.toggleButton = toggle;
			button.backgroundImage = root.AddComponent<Image>();
			// The row's background image is the graphic that the toggle tints.
			toggle.targetGraphic = button.backgroundImage;
			button.myCanvasGroup = root.AddComponent<CanvasGroup>();
			button.layoutElement = root.AddComponent<LayoutElement>();
			// Each row asks its layout for a height of 201.
			button.layoutElement.preferredHeight = 201f;
			button.FLIGHT_NUMBER = Tmp("FlightNumber", t);
			button.FROM_NAME = Tmp("From", t);
			button.TO_NAME = Tmp("To", t);
			button.CITY_NAME = Tmp("City", t);
			button.CASH_REWARD = Tmp("CashReward", t);
			button.TIME_REWARD = Tmp("TimeReward", t);
			button.expandedInfoObject = UI("Expanded", t);
			button.selected = UI("Selected", t);
			button.lockedImage = UI("Locked", t);
			// The lock image starts hidden.
			button.lockedImage.SetActive(false);
			button.playImage = UI("Play", t);
			button.cityImage = UI<Image>("CityImage", t);
			button.playerAvatar = UI<RawImage>("PlayerAvatar", t);
			// The `Route` child is created with a Button, and its click calls `PreviewRoute`.
			UI<Button>("Route", t).onClick.AddListener(button.PreviewRoute);
			return root;
		}

		/// <summary>A store item button named after its bundle, with its title, description, price and owned texts.</summary>
		static TGMenuItemButton StoreItem(string bundle, Transform parent, TGMenuBuyButton buyButton)
		{
			// The item's object is named after its `bundle`.
			TGMenuItemButton item = UI<TGMenuItemButton>(bundle, parent);
			item.gameObject.AddComponent<Button>().onClick.AddListener(item.OnButtonPressed);
			item.menuBuyButton = buyButton;
			// The title, description, price and owned texts are stored as GameObjects, not as
			// their text components.
			item.InAppTitle = Tmp("Title", item.transform).gameObject;
			item.InAppDescription = Tmp("Description", item.transform).gameObject;
			item.InAppPrice = Tmp("Price", item.transform).gameObject;
			item.InAppOwnedText = Tmp("Owned", item.transform).gameObject;
			item.InAppNotOwnedText = Tmp("BuyNow", item.transform).gameObject;
			item.InAppSelectedImage = UI<Image>("Selected", item.transform).gameObject;
			return item;
		}
	}
}
