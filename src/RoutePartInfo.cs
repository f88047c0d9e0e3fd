/*
 * Fills one route entry row from a FixInfo: SetInfo stores the fix and its map object, finds the
 * row's child text and icon by name, picks the icon sprite from GPSMissionsManager by fix type,
 * and shows the fix name, or the descriptive name for airports.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RoutePartInfo : MonoBehaviour
{
    /// <summary>
    /// Set by SetInfo rather than in the Inspector; RemoveRoutePartClickHandler reads fixInfo and
    /// fixGameObject to check airport rules and restore the map icon colour.
    /// </summary>
    [HideInInspector]
    public FixInfo fixInfo;
    [HideInInspector]
    public TextMeshProUGUI distanceText;
    [HideInInspector]
    public TextMeshProUGUI timeText;
    [HideInInspector]
    public GameObject fixGameObject;
    [HideInInspector]
    public string city;

    public RemoveRoutePartClickHandler removeRoutePartHandler;    

    public void SetInfo(FixInfo fixInfo, GameObject fixObject)
    {
        fixGameObject = fixObject;
        this.fixInfo = fixInfo;
        GPSMissionsManager gpsManager = FindObjectOfType<GPSMissionsManager>();
        // The row must contain children with exactly these names; a missing one makes Find return
        // null and the GetComponent call throw.
        Image image = transform.Find("ImageWaypointIcon").GetComponent<Image>();
        TextMeshProUGUI waypointText = transform.Find("WaypointText").GetComponent<TextMeshProUGUI>();
        distanceText = transform.Find("DistanceText").GetComponent<TextMeshProUGUI>();
        timeText = transform.Find("ETEText").GetComponent<TextMeshProUGUI>();


        // Any type without a case keeps the prefab's icon and shows fixInfo.name.
        string showText = fixInfo.name;
        switch (fixInfo.type)
        {
            case FixTypes.Fix:
                image.sprite = gpsManager.FixSprite;
                break;
            case FixTypes.NDB:
                image.sprite = gpsManager.NDBSprite;             
                break;
            case FixTypes.TACAN:
                image.sprite = gpsManager.TacanSprite;
                break;
            case FixTypes.VOR:
                image.sprite = gpsManager.VORSprite;
                break;
            case FixTypes.VOR_DME:
                image.sprite = gpsManager.VORDMESprite;
                break;
            case FixTypes.VORTAC:
                image.sprite = gpsManager.VORTACSprite;
                break;
            case FixTypes.AirportHard:
                image.sprite = gpsManager.AirportHardSprite;
                showText = fixInfo.descriptiveName;
                break;
            case FixTypes.AirportNonHard:
                image.sprite = gpsManager.AirportNonHardSprite;
                showText = fixInfo.descriptiveName;
                break;           
        }

        waypointText.text = showText;
    }
}
