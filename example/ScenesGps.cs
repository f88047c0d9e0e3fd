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
			GameObject root = Canvas("CanvasGPS");
			GPSMissionsManager gps = UI<GPSMissionsManager>("GPS", root.transform);
			Transform g = gps.transform;
			gps.Scroll = UI<ScrollRect>("Scroll", g);
			UI("FixesParent", gps.Scroll.transform);
			gps.ScrollRectT = UI("Map", gps.Scroll.transform).GetComponent<RectTransform>();
			gps.MapImageComponent = gps.ScrollRectT.gameObject.AddComponent<RawImage>();
			gps.CityPoints = new RectTransform[Cities.Length];
			gps.cityTexts = new TextMeshProFontResizer[Cities.Length];
			for (int i = 0; i < Cities.Length; i++)
			{
				Image point = UI<Image>(Cities[i].name + "Point", gps.ScrollRectT);
				point.gameObject.AddComponent<OpenCityClickHandler>();
				gps.CityPoints[i] = point.GetComponent<RectTransform>();
				gps.CityPoints[i].anchoredPosition = new Vector2(800f * i - 400f, 0f);
				gps.cityTexts[i] = Tmp(Cities[i].name + "Label", gps.ScrollRectT, Cities[i].name).gameObject.AddComponent<TextMeshProFontResizer>();
			}

			AddRoutePartClickHandler addPart;
			gps.addFixObject = UI("AddFix", g);
			gps.addFixBackground = UI("Background", gps.addFixObject.transform).GetComponent<RectTransform>();
			gps.addFixObjectImage = UI<Image>("Icon", gps.addFixObject.transform);
			gps.addFixObjectText = Tmp("Name", gps.addFixObject.transform);
			gps.addFixObjectFixTypeText = Tmp("Type", gps.addFixObject.transform);
			gps.addFixButtonScript = addPart = UI<AddRoutePartClickHandler>("AddButton", gps.addFixObject.transform);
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
	}
}
