// The GPS map prefab.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		/// <summary>The GPS map canvas: the map with its cities, the fix popup and the route panel.</summary>
		static GameObject BuildCanvasGps()
		{
			// Builds the whole GPS canvas. The route planner and the menu parts are added at the
			// end, once every field they read has been set.
			GameObject root = Canvas("CanvasGPS");
			GPSMissionsManager gps = UI<GPSMissionsManager>("GPS", root.transform);
			Transform g = gps.transform;
			gps.Scroll = UI<ScrollRect>("Scroll", g);
			UI("FixesParent", gps.Scroll.transform);
			gps.ScrollRectT = UI("Map", gps.Scroll.transform).GetComponent<RectTransform>();
			gps.MapImageComponent = gps.ScrollRectT.gameObject.AddComponent<RawImage>();
			// One point and one label per city, so CityPoints[i], cityTexts[i] and Cities[i] share
			// the index i.
			gps.CityPoints = new RectTransform[Cities.Length];
			gps.cityTexts = new TextMeshProFontResizer[Cities.Length];
			for (int i = 0; i < Cities.Length; i++)
			{
				Image point = UI<Image>(Cities[i].name + "Point", gps.ScrollRectT);
				point.gameObject.AddComponent<OpenCityClickHandler>();
				gps.CityPoints[i] = point.GetComponent<RectTransform>();
				// Cities sit in a row 800 apart starting at -400: two cities land at -400 and 400.
				gps.CityPoints[i].anchoredPosition = new Vector2(800f * i - 400f, 0f);
				gps.cityTexts[i] = Tmp(Cities[i].name + "Label", gps.ScrollRectT, Cities[i].name).gameObject.AddComponent<TextMeshProFontResizer>();
			}

			AddRoutePartClickHandler addPart;
			gps.addFixObject = UI("AddFix", g);
			gps.addFixBackground = UI("Background", gps.addFixObject.transform).GetComponent<RectTransform>();
			gps.addFixObjectImage = UI<Image>("Icon", gps.addFixObject.transform);
			gps.addFixObjectText = Tmp("Name", gps.addFixObject.transform);
			gps.addFixObjectFixTypeText = Tmp("Type", gps.addFixObject.transform);
			// addPart is kept so the route panel, the route part prefab and the message box can be
			// wired to the same click handler.
			gps.addFixButtonScript = addPart = UI<AddRoutePartClickHandler>("AddButton", gps.addFixObject.transform);
			// The add-fix popup starts hidden.
			gps.addFixObject.SetActive(false);

			gps.routesContent = UI("Routes", g).GetComponent<RectTransform>();
			addPart.routeParentTransform = gps.routesContent;
			addPart.routePartPrefab = EngineHost.Prefab(BuildRoutePart);
			gps.legendControls = UI("Legend", g);
			gps.deleteRouteButton = UI("DeleteRoute", g);
			gps.buyMissionsButton = UI("BuyMissions", g);
			gps.saveRouteButton = UI<SaveCustomRoute>("SaveRoute", g);
			gps.saveButtonText = Tmp("SaveText", gps.saveRouteButton.transform);
			gps.currentRewardHours = Tmp("RewardHours", g);
			gps.currentRewardCash = Tmp("RewardCash", g);
			gps.routePartsTitle = Tmp("RouteTitle", g);
			// BuildRoutePlanner reads addFixBackground, legendControls, saveRouteButton and
			// deleteRouteButton, so it has to run after they are assigned above.
			BuildRoutePlanner(root, gps, addPart);
			BuildGpsMenuParts(root, gps);
			return root;
		}

		/// <summary>A row of the route panel, with the button that removes it.</summary>
		static GameObject BuildRoutePart()
		{
			RoutePartInfo part = UI<RoutePartInfo>("RoutePart", null);
			UI<Image>("ImageWaypointIcon", part.transform);
			Tmp("WaypointText", part.transform);
			Tmp("DistanceText", part.transform);
			Tmp("ETEText", part.transform);
			part.removeRoutePartHandler = UI<RemoveRoutePartClickHandler>("Remove", part.transform);
			return part.gameObject;
		}
	
		/// <summary>The route planner's controls: the map's tap handler, the layer filters in the legend, the save
		/// and delete buttons and the message box with its answers.</summary>
		static void BuildRoutePlanner(GameObject root, GPSMissionsManager gps, AddRoutePartClickHandler addPart)
		{
			gps.ScrollRectT.gameObject.AddComponent<MapClickHandler>().mapZoomReference = gps;
			gps.addFixBackground.gameObject.AddComponent<EmptyClickHandler>();
			// One FeatureHideHandler per layer, named by the enum value's ToString and placed in
			// the legend, with fixHandlers[i] matching layers[i].
			FixTypes[] layers = { FixTypes.Fix, FixTypes.NDB, FixTypes.TACAN, FixTypes.VOR, FixTypes.VOR_DME, FixTypes.VORTAC, FixTypes.Airway };
			gps.fixHandlers = new FeatureHideHandler[layers.Length];
			for (int i = 0; i < layers.Length; i++)
			{
				gps.fixHandlers[i] = UI<FeatureHideHandler>(layers[i].ToString(), gps.legendControls.transform);
				gps.fixHandlers[i].type = layers[i];
				gps.fixHandlers[i].iconImage = gps.fixHandlers[i].gameObject.AddComponent<Image>();
			}
			gps.saveRouteButton.gameObject.AddComponent<Button>().onClick.AddListener(gps.saveRouteButton.SaveCustomRouteClick);
			// The delete button calls AskDeleteMission on the save button's SaveCustomRoute, not
			// on the GPS manager.
			gps.deleteRouteButton.AddComponent<Button>().onClick.AddListener(gps.saveRouteButton.AskDeleteMission);

			MessageBox box = UI<MessageBox>("MessageBox", root.transform);
			box.textMessage = Tmp("Text", box.transform);
			box.buyUnlockAll = UI("BuyUnlockAll", box.transform);
			box.OKButton = MessageButton("OK", box, box.OKButtonClick);
			box.YesButton = MessageButton("Yes", box, box.YesButtonClick);
			box.NoButton = MessageButton("No", box, box.NoButtonClick);
			box.OverwriteButton = MessageButton("Overwrite", box, box.OverwriteButtonClick);
			box.SaveNewButton = MessageButton("SaveNew", box, box.SaveNewButtonClick);
			box.gameObject.SetActive(false);
			// The message box starts hidden, and the GPS manager and the add-part handler share
			// the one instance.
			gps.messageBox = addPart.messageBox = box;
		}

		/// <summary>
		/// Adds a named button under the message box that calls the given answer handler, and
		/// returns its GameObject.
		/// </summary>
		static GameObject MessageButton(string name, MessageBox box, UnityEngine.Events.UnityAction onClick)
		{
			Button button = UI<Button>(name, box.transform);
			button.onClick.AddListener(onClick);
			return button.gameObject;
		}
	}
}
