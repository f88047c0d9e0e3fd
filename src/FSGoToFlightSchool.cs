/*
 * Opens the flight-school canvas and, after returning from it, restores the previous aircraft type
 * selection.
 */
using UnityEngine;

public class FSGoToFlightSchool : MonoBehaviour {

    public RectTransform parent;

    public GameObject FsCanvas;

    /// <summary>
    /// Static, so these values survive scene loads and can be cleared by other screens.
    /// </summary>
    public static LiveryButton LastSelectedLiveryBtn;
    public static AirplanesTypeButton LastSelectedTypeByn = null;
    public static bool backFromFS;

    private bool lockSelect;

    void Start()
    {
        // Clears the mission flag whenever this menu starts.
        PlayerPrefs.SetInt("IsFSMission", 0);
    }

    public void LoadFlightSchool()
    {
        // On the first call the canvas is loaded from Resources under parent, reset to full scale
        // and the origin, and moved to the first sibling; later calls only reactivate it.
        if (FsCanvas == null)
        {
            // instantiate the FsCanvas as a child of Safe_Area(Newparent) and adjust UI
            FsCanvas = Instantiate(Resources.Load<GameObject>("FSCanvas"), parent, false);
            RectTransform thisRect = FsCanvas.GetComponent<RectTransform>();
            thisRect.localScale = Vector3.one;
            thisRect.anchoredPosition = Vector2.zero;
            thisRect.SetSiblingIndex(0);
            //Setup Canvas Back
            FindObjectOfType<ButtonBackScript>().EnableBack(FsCanvas);

        }
        else
        {
            FsCanvas.SetActive(true);
            //Setup Canvas Back
            FindObjectOfType<ButtonBackScript>().EnableBack(FsCanvas);
        }
        // Allows Update to restore the selection once more after the canvas is next closed.
        lockSelect = false;
    }

    private void Update()
    {
        // Re-selects the last aircraft type only once the canvas is hidden and both saved buttons
        // are active; lockSelect stops it from repeating every frame.
        if (backFromFS && !lockSelect)
        {
            if (FsCanvas != null && !FsCanvas.activeInHierarchy && LastSelectedLiveryBtn != null && LastSelectedLiveryBtn.gameObject.activeInHierarchy && LastSelectedTypeByn != null && LastSelectedTypeByn.gameObject.activeInHierarchy)
            {
                LastSelectedTypeByn.AirplaneSelected(true);
                lockSelect = true;
            }
        }
    }


}
