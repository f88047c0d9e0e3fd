/*
 * Builds and animates the bar that lists the airplane types of one bundle. A menu selection event
 * clears the list, slides the bar up and fills it with one button per matching type. It restores
 * the saved choice from PlayerPrefs and scrolls that button into view. ProcessExpand moves the bar
 * between y 179 and y -225, raises AirplaneTypesScrollVisible and shows unpurchased promo items
 * only while the bar is down. It updates isExpanded only at the end, and ShowAirplanesTypeBar and
 * HideAirplanesTypeBar both read that flag.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AirplanesTypesScrollManager : MonoBehaviour
{
    public Transform content;
    public GameObject airplaneButtonPrefab;
    public ToggleGroup tgroup;
    public AirplanesTypeManager airplanesManager;
    public RectTransform myTransform;
    public Image fadeinout;
    /// <summary>
    /// Becomes true only when an expand animation finishes and false only when a collapse finishes.
    /// </summary>
    bool isExpanded;
    /// <summary>
    /// Handle of the running slide animation, kept so that a new show can stop it.
    /// </summary>
    Coroutine expanding;
    /// <summary>
    /// Bundle of the previous fill; UpdateContents compares against it to choose the Initialize
    /// positions.
    /// </summary>
    string lastBundle;
    public Texture cubemapDay, cubemapNight;
    public CanvasGroup[] toBlockScrollCanvasGroup;
    public static bool runOnceHideScroll;

    /// <summary>
    /// Items whose name before the first '-' is an in-app ID; unpurchased ones are shown only while
    /// the bar is collapsed.
    /// </summary>
    public GameObject[] hoursPromoItems;

    /// <summary>
    /// Raised with true once the bar is fully up, and with false just before it starts down.
    /// </summary>
    public static event System.Action<bool> AirplaneTypesScrollVisible;
    void Start()
    {
        runOnceHideScroll = true;
        TGMenuItemButton.onMenuItemSelected += OnMenuItemSelected;
    }
    void OnDestroy()
    {
        TGMenuItemButton.onMenuItemSelected -= OnMenuItemSelected;
    }
    void OnMenuItemSelected(string bundle)
    {
        ClearContents();
        ShowAirplanesTypeBar();
        // Lowercased and trimmed because types are matched with an exact ==, so a type whose
        // BUNDLE has capitals or spaces never matches.
        UpdateContents(bundle.ToLower().Trim());
    }
    void UpdateContents(string bundle)
    {
        AirplanesTypeButton selectedButton = null;
        string lastAirplane = null;
        bool sameBundle = true;
        int position = 0;
        // For the same bundle as last time, every button gets Initialize(0); for a new bundle the
        // buttons get 0, 1, 2 in list order.
        if (lastBundle != bundle)
        {
            sameBundle = false;
            lastBundle = bundle;
        }

        foreach (AirplanesType type in airplanesManager.airplanes)
        {
            if (type.BUNDLE == bundle)
            {
                // With no saved choice for this bundle, the first matching type is saved, so a
                // selection always exists from here on.
                if (PlayerPrefs.GetString("LAST_AIRPLANE_TYPE_SELECTED_" + type.BUNDLE).Trim().Length == 0)
                {
                    PlayerPrefs.SetString("LAST_AIRPLANE_TYPE_SELECTED_" + type.BUNDLE, type.AIRPLANE_SAFE_NAME);
                    PlayerPrefs.Save();
                }

                lastAirplane = PlayerPrefs.GetString("LAST_AIRPLANE_TYPE_SELECTED_" + type.BUNDLE);
                AirplanesTypeButton button = (Instantiate(airplaneButtonPrefab, content) as GameObject).GetComponent<AirplanesTypeButton>();
                Toggle toggle = button.GetComponent<Toggle>();
                toggle.group = tgroup;
                button.transform.localScale = Vector3.one;
                button.fadeinout = fadeinout;
                button.TEXT_AIRPLANENAME.text = type.AIRPLANE_NAME;
                button.name = type.AIRPLANE_SAFE_NAME;
                button.aircraftPrefab = type.AIRPLANE_PREFAB;
                button.myBundle = type.BUNDLE;
                button.scrollCanvasGroup = toBlockScrollCanvasGroup;
                if (sameBundle)
                {
                    button.Initialize(0);
                }
                else
                {
                    button.Initialize(position++);
                }
                // If several types share the saved name, the last one is the one snapped to.
                if (lastAirplane == type.AIRPLANE_SAFE_NAME)
                {
                    toggle.isOn = true;
                    selectedButton = button;
                }

            }
        }
        if (selectedButton != null)
        {            
            SnapTo(selectedButton.GetComponent<RectTransform>());
        }
    }

    public void SnapTo(RectTransform target)
    {
        // Forces layout so the freshly created buttons have real positions before they are
        // measured.
        Canvas.ForceUpdateCanvases();

        // Expects the chain target → content → viewport → ScrollRect; scrollRectTransform is the
        // content, not the ScrollRect.
        ScrollRect scrollRect = target.parent.parent.parent.GetComponent<ScrollRect>();
        RectTransform scrollRectTransform = target.parent.GetComponent<RectTransform>();
        // Offset from the target to the content origin in the ScrollRect's space; setting the
        // content x to this value brings the target to the ScrollRect's origin.
        Vector2 delta = (Vector2)scrollRect.transform.InverseTransformPoint(scrollRectTransform.position) - (Vector2)scrollRect.transform.InverseTransformPoint(target.position);
        // Example: delta.x -400 with a content size of (800, 100) has magnitude about 806.2,
        // giving x = -400 + 403.1 - 310 = -306.9; y is kept.
        scrollRectTransform.anchoredPosition = new Vector2(delta.x + (scrollRectTransform.sizeDelta.magnitude / 2) - 310, scrollRectTransform.anchoredPosition.y);

    }

    void ClearContents()
    {
        // Walks backwards over the children; Destroy takes effect at frame end, so the old
        // children still exist while UpdateContents adds the new ones.
        for (int i = content.childCount - 1; i > -1; i--)
        {
            Destroy(content.GetChild(i).gameObject);
        }
    }

    public void ShowAirplanesTypeBar()
    {
        // Also runs when the flag is true but the bar sits below 179, for example while a collapse
        // is underway.
        if (!isExpanded || myTransform.anchoredPosition.y < 179)
        {
            // Activated first, since a coroutine cannot start on an inactive object.
            this.gameObject.SetActive(true);
            // Stops any slide in progress so that two animations do not move the bar at once.
            if (expanding != null) StopCoroutine(expanding);
            expanding = StartCoroutine(ProcessExpand(true));
        }
    }

    // Hide Airplanes Types Scroll (Aircraft list selection menu)
    public void HideAirplanesTypeBar()
    {
        // isExpanded is set only when an expand finishes, so a hide requested mid-expand is
        // ignored.
        if (isExpanded)
        {
            expanding = StartCoroutine(ProcessExpand(false));
        }
    }

    IEnumerator ProcessExpand(bool toggle)
    {
        if (toggle)
        {
            // Moves 40.4 units per frame, so from -225 it takes about ten frames; the clamp below
            // then lands exactly on 179.
            while (myTransform.anchoredPosition.y < 179)
            {
                myTransform.anchoredPosition = new Vector2(myTransform.anchoredPosition.x, myTransform.anchoredPosition.y + 40.4f);
                yield return new WaitForEndOfFrame();
            }
            myTransform.anchoredPosition = new Vector2(myTransform.anchoredPosition.x, 179);

            if (AirplaneTypesScrollVisible != null)
            {
                AirplaneTypesScrollVisible(toggle);
            }
        }
        else
        {
            // Listeners hear false before the slide starts, whereas on showing they hear true
            // after it ends.
            if (AirplaneTypesScrollVisible != null)
            {
                AirplaneTypesScrollVisible(toggle);
            }

            while (myTransform.anchoredPosition.y > -225)
            {
                myTransform.anchoredPosition = new Vector2(myTransform.anchoredPosition.x, myTransform.anchoredPosition.y - 40.4f);
                yield return new WaitForEndOfFrame();
            }
            myTransform.anchoredPosition = new Vector2(myTransform.anchoredPosition.x, -225);
        }
        for (int i = 0; i < hoursPromoItems.Length; i++)
        {
            // The name text before the first '-' is the in-app ID; purchased items are left as
            // they are.
            if (!BrilaNia.Billing.IsPurchased(hoursPromoItems[i].name.Split('-')[0]))
            {
                hoursPromoItems[i].SetActive(!toggle);
            }
        }

        // Set last, so the Show and Hide checks see the old state for the whole slide.
        isExpanded = toggle;

        yield return null;
    }
}
