/*
 * Handles a click on the add-fix popup by adding the selected map fix to the route list. Before
 * adding, it checks the choice against the GPSMissionsManager found in Initialize. An empty route
 * must start at an unlocked airport, and a new part may not repeat the last fix or come from a
 * different city. On success it builds a route-part entry, refreshes the route, closes the popup
 * and tints the marker; on failure it closes the popup and shows a message.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AddRoutePartClickHandler : MonoBehaviour, IPointerClickHandler
{
    public GameObject routePartPrefab;
    public RectTransform routeParentTransform;

    /// <summary>
    /// Set by the caller before AddRoutePart runs; it must be non-null, since its type and identity
    /// are checked on every path.
    /// </summary>
    [HideInInspector] public FixInfo selectedFix;
    [HideInInspector] public GameObject selectedObject;

    private GPSMissionsManager mapZoomScript;
    public MessageBox messageBox;

    /// <summary>
    /// Must be called before any click, because AddRoutePart reads mapZoomScript on every path.
    /// </summary>
    public void Initialize()
    {
        mapZoomScript = FindObjectOfType<GPSMissionsManager>();
    }

    public void AddRoutePart()
    {
        HUDClickSound.playClickSound();
        // Goes ahead when the route already has parts, or when it is empty and the fix is an
        // airport; an empty route with any other fix type ends in the FirstAirport message.
        if (mapZoomScript.routesContent.childCount > 0 || selectedFix.type == FixTypes.AirportHard || selectedFix.type == FixTypes.AirportNonHard)
        {
            // Only the first part needs the unlock check, and by the condition above that part is
            // an airport here.
            if (mapZoomScript.routesContent.childCount == 0)
            {
                switch (selectedFix.type)
                {
                    case FixTypes.AirportHard:
                    case FixTypes.AirportNonHard:
                        {
                            if (!GPSMissionsManager.CheckAirportIsUnlocked(selectedFix.name))
                            {
                                mapZoomScript.HideAddFixPopup();
                                messageBox.ShowMessage(MessageBox.MessageType.UnlockAirports);
                                return;
                            }
                        }
                        break;
                }
            }

            Transform lastChild = null;
            if (mapZoomScript.routesContent.childCount > 0)
            {
                lastChild = mapZoomScript.routesContent.GetChild(mapZoomScript.routesContent.childCount - 1);
            }

            // A fix that already ends the route is refused; the same fix may still appear again
            // after a different one.
            if (lastChild != null && lastChild.GetComponent<RoutePartInfo>().fixInfo == selectedFix)
            {
                mapZoomScript.HideAddFixPopup();
                messageBox.ShowMessage(MessageBox.MessageType.DifferentPoint);
                return;
            }

            // Each part stores the city that was open when it was added, so the route cannot
            // continue in a different city from its last part.
            if (lastChild != null && lastChild.GetComponent<RoutePartInfo>().city != mapZoomScript.cityname)
            {
                mapZoomScript.HideAddFixPopup();
                messageBox.ShowMessage(MessageBox.MessageType.DifferentCity);
                return;
            }

            selectedFix.addedToRoute = true;

            GameObject go = GameObject.Instantiate(routePartPrefab);
            RoutePartInfo routePartInfo = go.GetComponent<RoutePartInfo>();
            // Lets the entry's own remove handler destroy this whole entry object.
            routePartInfo.removeRoutePartHandler.routePartToDelete = go;
            routePartInfo.SetInfo(selectedFix, selectedObject);
            routePartInfo.city = mapZoomScript.cityname;

            // Passing false keeps the prefab's local layout under the new parent instead of
            // keeping its world position.
            go.GetComponent<RectTransform>().SetParent(routeParentTransform, false);

            mapZoomScript.UpdateRoute();

            mapZoomScript.HideAddFixPopup();

            // Tints the map marker so it shows as part of the route.
            selectedObject.GetComponent<Image>().color = mapZoomScript.selectedItemColor;
        }
        else
        {
            mapZoomScript.HideAddFixPopup();
            messageBox.ShowMessage(MessageBox.MessageType.FirstAirport);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        AddRoutePart();
    }
}
