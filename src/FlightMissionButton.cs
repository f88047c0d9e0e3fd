/*
 * Drives one card in the mission list. The card fades in when created, and switching it on saves
 * the mission to PlayerPrefs, sets the weather time to the mission's departure hour, sets up the
 * shared unlock/buy/hours panel and expands the card. Switching it off only shrinks the card back.
 * Height changes run in ProcessExpand, and any running expansion is stopped first so only one
 * coroutine changes the height. Purchase events re-run the switch-on setup for the last selected
 * card, so its panel shows the new ownership.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FlightMissionButton : MonoBehaviour
{
    public FlightMission myMission;

    public TextMeshProUGUI FLIGHT_NUMBER;
    public TextMeshProUGUI FROM_NAME;
    public TextMeshProUGUI TO_NAME;
    public TextMeshProUGUI CITY_NAME;
    public int MISSION_INDEX;
    public TextMeshProUGUI CASH_REWARD;
    public TextMeshProUGUI TIME_REWARD;
    public LayoutElement layoutElement;
    /// <summary>
    /// Handle of the running ProcessExpand, kept so a new toggle can stop it.
    /// </summary>
    private Coroutine expanding;
    public Toggle toggleButton;
    public GameObject expandedInfoObject;
    public Image cityImage;
    public GameObject selected;
    public CanvasGroup myCanvasGroup;
    public GameObject lockedImage;
    public GameObject playImage;
    /// <summary>
    /// The scroll manager assigns these three objects to every card, so all cards switch the same
    /// shared objects on and off.
    /// </summary>
    public GameObject unlockMisionsButton;
    public TGMenuBuyButton buyButton;
    public GameObject imageHoursToUnlock;
    /// <summary>
    /// True when the mission may be flown; it decides whether the play icon shows and which panel
    /// button Toggled turns on.
    /// </summary>
    public bool unlocked;
    /// <summary>
    /// Its lastMissionSelected records which card reacts to purchase events.
    /// </summary>
    public FlyNowPressed flyNowButton;

    public Image backgroundImage;
    public RawImage playerAvatar;


    private RectTransform myRectTransform;

    /// <summary>
    /// A card created already switched on expands at once; any other card starts invisible and
    /// fades in.
    /// </summary>
    private void Start()
    {
        if (!toggleButton.isOn)
        {
            myCanvasGroup.alpha = 0;
            StartCoroutine(Show(transform.parent.childCount));
            expandedInfoObject.SetActive(false);
        }
        else
        {
            Toggled(true);
        }

        BrilaNia.Billing.onPurchasedInApp += Billing_onPurchasedInApp;
    }

    /// <summary>
    /// Any purchase refreshes the last selected card; only the unlockmissions purchase also marks
    /// the card as unlocked.
    /// </summary>
    private void Billing_onPurchasedInApp(string bundle)
    {
        if (bundle == "unlockmissions")
        {
            unlocked = true;
        }

        if (flyNowButton != null && flyNowButton.lastMissionSelected != null)
        {
            if (flyNowButton.lastMissionSelected == this)
            {
                Toggled(true);
            }

        }

    }

    /// <summary>
    /// Raises alpha by 0.05 each frame, which takes about 20 frames from 0, then sets it to exactly
    /// 1 to remove float drift.
    /// </summary>
    public IEnumerator Show(float delay)
    {
        do
        {
            myCanvasGroup.alpha += 0.05f;
            yield return new WaitForEndOfFrame();
        } while (myCanvasGroup.alpha < 1);

        myCanvasGroup.alpha = 1;
    }

    public void Toggled(bool toggle)
    {
        if (toggle)
        {
            flyNowButton.lastMissionSelected = this;

            // These keys save the selection; the scroll manager later reads
            // SELECTED_MISSION_FLIGHT_NUMBER to select the same mission again.
            PlayerPrefs.SetString("SELECTED_MISSION_BUNDLE", myMission.BUNDLE);
            PlayerPrefs.SetString("SELECTED_MISSION_FLIGHT_NUMBER", myMission.FLIGHT_NUMBER);
            PlayerPrefs.SetString("SELECTED_MISSION_FLIGHT_HOUR", myMission.FLIGHT_HOUR);
            PlayerPrefs.SetString("SELECTED_MISSION_CITY", myMission.CITY);
            PlayerPrefs.SetString("SELECTED_MISSION_FROM_NAME", myMission.FROM_NAME);
            PlayerPrefs.SetString("SELECTED_MISSION_FROM_ICAO", myMission.FROM_ICAO);
            PlayerPrefs.SetString("SELECTED_MISSION_FROM_RUNWAY_NUMBER", myMission.FROM_RUNWAY_NUMBER);
            PlayerPrefs.SetString("SELECTED_MISSION_FROM_RUNWAY_OBJECT", myMission.FROM_RUNWAY_OBJECT);
            PlayerPrefs.SetString("SELECTED_MISSION_TO_NAME", myMission.TO_NAME);
            PlayerPrefs.SetString("SELECTED_MISSION_TO_ICAO", myMission.TO_ICAO);
            PlayerPrefs.SetString("SELECTED_MISSION_TO_RUNWAY_NUMBER", myMission.TO_RUNWAY_NUMBER);
            PlayerPrefs.SetString("SELECTED_MISSION_TO_RUNWAY_OBJECT", myMission.TO_RUNWAY_OBJECT);
            PlayerPrefs.SetString("SELECTED_MISSION_CASH_REWARD", myMission.CASH_REWARD);
            PlayerPrefs.SetString("SELECTED_MISSION_TIME_REWARD", myMission.TIME_REWARD);
            PlayerPrefs.SetString("SELECTED_MISSION_ROUTE", myMission.routestring);

            HUDClickSound.playClickSound();

            expandedInfoObject.SetActive(true);

            if (HUDWeatherChange.weatherChange != null)
            {
                // FLIGHT_HOUR must have the form H:MM on a 24-hour clock, or Parse throws. For
                // example, "14:30" gives hour 2, minute 30 and AMPM -1, and "09:05" gives 9, 5 and
                // 1. Hour 12 stays 12 with AMPM 1, because only hours above 12 are shifted.
                string time = myMission.FLIGHT_HOUR;
                string[] parts = time.Split(':');
                int hour = int.Parse(parts[0]);
                int minute = int.Parse(parts[1]);
                int ampm = (hour > 12) ? -1 : 1;
                hour = (hour > 12) ? hour - 12 : hour;

                PlayerPrefs.SetInt(HUDWeaterTime.prefixWeather + "HOUR", hour);
                PlayerPrefs.SetInt(HUDWeaterTime.prefixWeather + "MINUTE", minute);
                PlayerPrefs.SetInt(HUDWeaterTime.prefixWeather + "AMPM", ampm);

                HUDWeatherChange.weatherChange.updateWeather();
            }

            // Custom player missions skip the purchase check and go straight to the unlocked test
            // below.
            if (myMission.BUNDLE != "customplayermission")
            {
                if (BrilaNia.Billing.IsPurchased(myMission.BUNDLE) == false)
                {
                    // For these three bundles the panel shows the hours-to-unlock image in place
                    // of the buy button.
                    if (myMission.BUNDLE == "baron" || myMission.BUNDLE == "embrear170" || myMission.BUNDLE == "leerjet")
                    {
                        unlockMisionsButton.SetActive(false);
                        buyButton.gameObject.SetActive(false);

                        imageHoursToUnlock.SetActive(true);


                        //Find the hours to unlock on promoPanel
                        PromoItemsBehaviour[] promoItems = FindObjectOfType<FlightMissionScrollManager>().promoItems;
                        for (int i = 0; i < promoItems.Length; i++)
                        {
                            // The promo item whose name starts with the bundle supplies the text;
                            // the loop stops at the first match.
                            if (promoItems[i].name.StartsWith(myMission.BUNDLE))
                            {
                                string hoursToUnlock = promoItems[i].GetHoursText();
                                imageHoursToUnlock.GetComponentInChildren<TextMeshProUGUI>().text = hoursToUnlock;
                                break;
                            }
                        }
                    }
                    else
                    {
                        unlockMisionsButton.SetActive(false);
                        buyButton.gameObject.SetActive(true);
                        imageHoursToUnlock.SetActive(false);
                    }
                }
                else
                {
                    // Only an unlocked mission becomes TGGameManager.selectedMission; a locked one
                    // shows the unlock-all button unless that purchase is already owned.
                    if (unlocked)
                    {
                        unlockMisionsButton.SetActive(false);
                        buyButton.gameObject.SetActive(true);
                        imageHoursToUnlock.SetActive(false);

                        TGGameManager.selectedMission = this.myMission;
                    }
                    else
                    {
                        imageHoursToUnlock.SetActive(false);
                        if (BrilaNia.Billing.IsPurchased("unlockmissions"))
                        {
                            unlockMisionsButton.SetActive(false);
                            buyButton.gameObject.SetActive(true);
                        }
                        else
                        {
                            unlockMisionsButton.SetActive(true);
                            buyButton.gameObject.SetActive(false);
                        }

                    }
                }
            }
            else
            {
                if (unlocked)
                {
                    unlockMisionsButton.SetActive(false);
                    buyButton.gameObject.SetActive(true);
                    imageHoursToUnlock.SetActive(false);

                    TGGameManager.selectedMission = this.myMission;
                }
                else
                {
                    imageHoursToUnlock.SetActive(false);
                    if (BrilaNia.Billing.IsPurchased("unlockmissions"))
                    {
                        unlockMisionsButton.SetActive(false);
                        buyButton.gameObject.SetActive(true);
                    }
                    else
                    {
                        unlockMisionsButton.SetActive(true);
                        buyButton.gameObject.SetActive(false);
                    }

                }
            }

            // Scrolls now so the card is in view while it expands; ProcessExpand scrolls again
            // once the height is final.
            this.ScrollToSelected();
            FindObjectOfType<ButtonBackScript>().mainMenuSelectedMission = this;
        }

        selected.SetActive(toggle);
        // The true argument makes the fade ignore time scale; a deselected card fades these texts
        // to 0.
        FLIGHT_NUMBER.CrossFadeAlpha((toggle) ? 1 : 0, 0.1f, true);
        FROM_NAME.CrossFadeAlpha((toggle) ? 1 : 0, 0.1f, true);
        TO_NAME.CrossFadeAlpha((toggle) ? 1 : 0, 0.1f, true);
        playImage.gameObject.SetActive(false);

        // StartCoroutine cannot run on an inactive object, so the height stays as it is while the
        // list is hidden.
        if (gameObject.activeInHierarchy)
        {
            if (expanding != null) StopCoroutine(expanding);
            expanding = StartCoroutine(ProcessExpand(toggle));
        }

    }

    /// <summary>
    /// Moves the list content so this card sits at the top, counting each slot as 205.5 units. For
    /// example, sibling index 3 sets the content's y to 616.5.
    /// </summary>
    public void ScrollToSelected()
    {
        if (myRectTransform == null)
        {
            myRectTransform = GetComponent<RectTransform>();
        }

        RectTransform parent = myRectTransform.parent.GetComponent<RectTransform>();
        Vector2 patentPosition = parent.anchoredPosition;
        patentPosition.y = myRectTransform.GetSiblingIndex() * 205.5f;
        parent.anchoredPosition = patentPosition;
    }

    public IEnumerator ProcessExpand(bool toggle)
    {
        // The collapsed height is 201 and the expanded height 447.1, so the step (447.1 - 201) / 6
        // ≈ 41.02 covers a full swing in six frames.
        float expandedHeight = 447.1f;
        float space = (expandedHeight - 201f) / (6); //6 =  6 frames

        if (toggle)
        {
            if (unlocked)
                playImage.gameObject.SetActive(true);


            while (layoutElement.preferredHeight < expandedHeight)
            {
                layoutElement.preferredHeight += space;
                yield return new WaitForEndOfFrame();
            }
            // The loop can overshoot by up to one step, so the height is set to the exact target
            // afterwards.
            layoutElement.preferredHeight = expandedHeight;
        }
        else
        {
            while (layoutElement.preferredHeight > 201)
            {
                layoutElement.preferredHeight -= space;
                yield return new WaitForEndOfFrame();
            }
            layoutElement.preferredHeight = 201;

            // The detail view is hidden only after the collapse has finished.
            expandedInfoObject.SetActive(false);
            playImage.gameObject.SetActive(false);
        }

        if (toggle)
        {
            ScrollToSelected();
        }

        yield return null;
    }

    public void PreviewRoute()
    {
        FindObjectOfType<FlightMissionNewRoute>().SwitchToPreviewRoute(this.myMission);
    }
}
