/*
 * Rebuilds the livery list whenever an aircraft is selected. It sorts the aircraft's cargo or
 * airline livery IDs and creates one button per ID, using the sprite whose name ends in
 * family_livery. It restores the saved livery from PlayerPrefs and scrolls to it. Selecting the
 * same aircraft again is ignored unless it is the "Space Shuttle" or the flight-school return flag
 * is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class LiveryScrollManager : MonoBehaviour
{
    public Transform content;
    /// <summary>
    /// Each button searches these by name suffix; see UpdateContents.
    /// </summary>
    public Sprite[] liverySprites;
    /// <summary>
    /// aircraftName of the last aircraft whose list was built.
    /// </summary>
    string lastAircraftInfoSelected;
    public GameObject liveryButtonPrefab;
    public ToggleGroup tgroup;

    void Start()
    {
        AirplanesTypeButton.OnAircraftSelected += OnAircraftSelected;

    }

    void OnDestroy()
    {
        AirplanesTypeButton.OnAircraftSelected -= OnAircraftSelected;
    }

    void OnAircraftSelected(TGAircraftInfo aircraftInfo)
    {
        // For the same aircraft again, the list is rebuilt only when FSGoToFlightSchool.backFromFS
        // is set, and that flag is cleared so the next repeat is skipped.
        if (aircraftInfo.aircraftName == lastAircraftInfoSelected && aircraftInfo.aircraftName != "Space Shuttle")
        {
            if (!FSGoToFlightSchool.backFromFS)
                return;
            else
            {
                FSGoToFlightSchool.backFromFS = false;
            }
        }
        lastAircraftInfoSelected = aircraftInfo.aircraftName;
        ClearContents();
        UpdateContents(aircraftInfo);
    }



    void UpdateContents(TGAircraftInfo aircraftInfo)
    {
        LiveryButton selectedButton = null;
        string lastLivery = string.Empty;

        string[] sortedLiveryList = aircraftInfo.isCargoAirplane ? aircraftInfo.liveryCargo : aircraftInfo.liveryAirlines;
        string startLiveryTag = aircraftInfo.family.ToLower().Trim();

        // Sorts in place, so the array inside aircraftInfo keeps the sorted order afterwards.
        System.Array.Sort(sortedLiveryList);

        foreach (string liveryId in sortedLiveryList)
        {
            // With no saved livery, the first sorted ID is saved as the default.
            if (PlayerPrefs.GetString("LAST_AIRPLANE_LIVERY_SELECTED_" + aircraftInfo.aircraftName).Trim().Length == 0)
            {
                PlayerPrefs.SetString("LAST_AIRPLANE_LIVERY_SELECTED_" + aircraftInfo.aircraftName, liveryId);
                PlayerPrefs.Save();
            }

            lastLivery = PlayerPrefs.GetString("LAST_AIRPLANE_LIVERY_SELECTED_" + aircraftInfo.aircraftName);
            LiveryButton button = Instantiate(liveryButtonPrefab, content).GetComponent<LiveryButton>();
            Toggle toggle = button.GetComponent<Toggle>();
            button.transform.localScale = Vector3.one;
            button.name = liveryId;
            button.myAircraftName = aircraftInfo.aircraftName;
            button.myFamily = aircraftInfo.family;
            // The group is set before isOn, so turning this toggle on switches the others off.
            toggle.group = tgroup;
            foreach (Sprite t_Sprite in liverySprites)
            {
                // Example: family "B737" and ID "Red" form "b737_red", which matches a sprite
                // named "Livery_B737_Red". If several match, the last wins; if none match, the
                // prefab's sprite stays.
                if (t_Sprite.name.ToLower().Trim().EndsWith(startLiveryTag + "_" + liveryId.ToLower().Trim()))
                {
                    button.liveryImage.sprite = t_Sprite;
                }
            }

            if (lastLivery == liveryId)
            {
                toggle.isOn = true;
                // Setting isOn raises onValueChanged only on a change, so this makes listeners run
                // even when the toggle was already on.
                toggle.onValueChanged.Invoke(true);
                selectedButton = button;
            }

            button.Initialize(content.transform.childCount - 1);
        }

        if (selectedButton != null)
        {
            SnapTo(selectedButton.GetComponent<RectTransform>());
        }
    }

    public void SnapTo(RectTransform target)
    {
        Canvas.ForceUpdateCanvases();

        // Aligns the chosen button by moving the content; the ScrollRect is expected three parents
        // above the button.
        ScrollRect scrollRect = target.parent.parent.parent.GetComponent<ScrollRect>();
        RectTransform scrollRectTransform = target.parent.GetComponent<RectTransform>();
        Vector2 delta = (Vector2)scrollRect.transform.InverseTransformPoint(scrollRectTransform.position) - (Vector2)scrollRect.transform.InverseTransformPoint(target.position);
        scrollRectTransform.anchoredPosition = new Vector2(delta.x + (scrollRectTransform.sizeDelta.magnitude / 2) - 310, scrollRectTransform.anchoredPosition.y);
    }


    void ClearContents()
    {
        // Walks backwards; destruction happens at frame end, after the new buttons are already
        // added.
        for (int i = content.childCount - 1; i > -1; i--)
        {
            Destroy(content.GetChild(i).gameObject);
        }
    }
}
