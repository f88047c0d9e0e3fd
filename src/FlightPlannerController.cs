/*
 * Switches the flight planner between its missions box and its route box based on the GPS
 * manager's CustomRouteVisible flag, swaps the two tab labels to match, and then has the manager
 * update the route and rescale the map. Start must run first to find that manager.
 */
using UnityEngine;

public class FlightPlannerController : MonoBehaviour
{
    public GameObject MissionsBox;
    public GameObject RouteBox;
    GPSMissionsManager mapzoomScript;
    public UIBitmapFont selectedText;
    public UIBitmapFont unselectedText;

    void Start()
    {
        mapzoomScript = FindObjectOfType<GPSMissionsManager>();
    }

    /// <summary>
    /// The int argument is never read, and each call flips the current state.
    /// </summary>
    public void ChangeMissionState(int i)
    {
        if (mapzoomScript.CustomRouteVisible)
        {
            RouteBox.SetActive(false);
            MissionsBox.SetActive(true);
            mapzoomScript.CustomRouteVisible = false;
            selectedText.text = "MISSIONS";
            unselectedText.text = "ROUTE";
        }
        else 
        {
            RouteBox.SetActive(true);
            MissionsBox.SetActive(false);
            mapzoomScript.CustomRouteVisible = true;
            unselectedText.text = "MISSIONS";
            selectedText.text = "ROUTE";
        }
        mapzoomScript.UpdateRoute();
        mapzoomScript.DoMapScale();
    }
}
