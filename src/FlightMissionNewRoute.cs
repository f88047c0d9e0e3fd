/*
 * Opens the GPS map canvas, either to draw a new custom route or to preview a mission's route. On
 * first use the StartLoading coroutine creates the canvas from Resources and keeps it. Later calls
 * only reactivate the canvas and reset the GPSMissionsManager state. The coroutine is started on
 * backButton.
 */
using UnityEngine;

public class FlightMissionNewRoute : MonoBehaviour
{
    #region Public Variables

    public RectTransform parent;

    #endregion

    #region Private Variables

    private GameObject canvasGps;

    #endregion

    #region Variables Injected

    public ButtonBackScript backButton;
    public GameObject loadingMessage;

    #endregion

    #region Cache Variables

    private GPSMissionsManager gpsMissionsManager;

    #endregion

    public PilotMessageBox message;

    public void SwitchToNewRoute()
    {
        // Creating a route requires the airplane to be bought first.
        if (!backButton.flyNowButton.isAirplanePurchased)
        {
            message.ShowMessage("Buy this airplane or fly more hours to create a new route.");
            return;
        }

        if (canvasGps == null)
        {
            backButton.StartCoroutine(StartLoading(true));
        }
        else
        {
            canvasGps.SetActive(true);
            gpsMissionsManager.CustomRouteVisible = true;
            gpsMissionsManager.selectedMission = null;
            backButton.EnableBack(canvasGps);
            gpsMissionsManager.UpdateRoute();
            gpsMissionsManager.ShowHideDeleteRouteButton(true);
        }        
    }

    public System.Collections.IEnumerator StartLoading(bool custom, FlightMission mission = null)
    {
        loadingMessage.SetActive(true);
        // Waits one frame so the loading message can draw before the instantiate.
        yield return null;

        canvasGps = GameObject.Instantiate(Resources.Load<GameObject>("CanvasGPS"), parent, false);
        canvasGps.SetActive(true);

        gpsMissionsManager = FindObjectOfType<GPSMissionsManager>();
        gpsMissionsManager.Initialize(true);

        RectTransform canvasRect = canvasGps.GetComponent<RectTransform>();
        canvasRect.localScale = Vector3.one;
        canvasRect.anchoredPosition = Vector2.zero;

        // Index 0 puts the canvas first among the parent's children, so later siblings draw over
        // it.
        canvasRect.SetSiblingIndex(0);

        loadingMessage.SetActive(false);

        gpsMissionsManager.selectedMission = mission;

        // Preview mode needs a non-null mission, since its CITY is read.
        if (custom)
        {
            gpsMissionsManager.CustomRouteVisible = true;
        }
        else
        {
            gpsMissionsManager.CustomRouteVisible = false;
            gpsMissionsManager.OpenCity(mission.CITY);
        }

        backButton.EnableBack(canvasGps);
        // The delete-route button shows only when no mission was passed, which means a new route.
        gpsMissionsManager.ShowHideDeleteRouteButton(mission == null);
    }

    public void SwitchToPreviewRoute(FlightMission mission)
    {
        if (canvasGps == null)
        {
            backButton.StartCoroutine(StartLoading(false, mission));
        }
        else
        {
            canvasGps.SetActive(true);
            gpsMissionsManager.selectedMission = mission;
            gpsMissionsManager.CustomRouteVisible = false;
            gpsMissionsManager.OpenCity(mission.CITY);
            gpsMissionsManager.UpdateRoute();
            backButton.EnableBack(canvasGps);
            gpsMissionsManager.ShowHideDeleteRouteButton(false);
        }
    }
}
