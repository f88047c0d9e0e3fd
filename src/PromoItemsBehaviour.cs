/*
 * Drives a promo item whose GameObject name, up to the first '-', is an in-app ID. Once the
 * player's flight hours reach requiredHours, CheckHours grants that in-app for free, hides the
 * item and refreshes the menu and missions. Below that threshold it hides the item if it was
 * bought, and otherwise writes the remaining hours for the current bundle. It rechecks on every
 * purchase event, and App Store builds turn the item off entirely.
 */
using TMPro;
using UnityEngine;


public class PromoItemsBehaviour : MonoBehaviour
{
    public float requiredHours;
    public TextMeshProUGUI promoText;
    public PilotMessageBox messageBox;
    string lastBundleSelected;


    void Start()
    {

        // Returns before subscribing, so the unsubscribes in OnDestroy have nothing to remove.
        if (TGBuildConfig.BUILD_TYPE == TGBuildType.APP_STORE)
        {
            gameObject.SetActive(false);
            return;
        }

        // With 0, the hours check passes for any balance of zero or more, so the item unlocks at
        // once.
        if (requiredHours == 0)
        {
            Debug.LogError("Colocar as horas no editor");
        }

        // lastBundleSelected is still null here, so this first check never writes the hours text.
        CheckHours();
        BrilaNia.Billing.onPurchasedInApp += Billing_onPurchasedInApp;
        TGMenuItemButton.onMenuItemSelected += TGMenuItemButton_OnMenuItemSelected;
    }

    private void TGMenuItemButton_OnMenuItemSelected(string bundle)
    {
        lastBundleSelected = bundle;
    }

    /// <summary>
    /// True in App Store builds, with enough hours, or when the in-app is already bought.
    /// </summary>
    public bool IsUnlocked()
    {
        if (TGBuildConfig.BUILD_TYPE == TGBuildType.APP_STORE)
            return true;

        float ownedHours = BrilaNia.Billing.GetCurrencyAmount(TGInAppsCurrencyName.FLIGHT_HOURS);

        if (ownedHours >= requiredHours)
            return true;

        return BrilaNia.Billing.IsPurchased(gameObject.name.Split('-')[0]);
    }

    //Verificar se deve ou nao aparecer o botao de unlokc
    //Verifica se deve ou nao mostrar o texto variavel
    void CheckHours()
    {
        float ownedHours = BrilaNia.Billing.GetCurrencyAmount(TGInAppsCurrencyName.FLIGHT_HOURS);
        if (ownedHours >= requiredHours)
        {
            if (!BrilaNia.Billing.IsPurchased(gameObject.name.Split('-')[0]))
            {
                // Finds the in-app whose bundle equals this item's ID and grants it.
                for (int i = 0; i < TGInApps.INAPPS.Length; i++)
                {
                    if (TGInApps.INAPPS[i].bundle == gameObject.name.Split('-')[0])
                    {
                        // The message appears only while the buy-hours window is open.
                        if (GameObject.Find("WINDOW_BUY_HOURS") != null)
                        {
                            messageBox.ShowMessage("Congratulations !\nYou have unlocked \n" + TGInApps.INAPPS[i].title + " !");
                        }

                        BrilaNia.Billing.SetPurchasedInApp(TGInApps.INAPPS[i]);
                        gameObject.SetActive(false);
                        // Reselects the last saved menu button by object name; when the key is
                        // unset or no object has that name, nothing is selected.
                        GameObject lastTypeSelected = GameObject.Find(PlayerPrefs.GetString("MENU_ITEM_BUTTON_LAST_SELECTED", "PELBETEC_GAMES_NOT_FOUND"));
                        if (lastTypeSelected != null)
                        {
                            lastTypeSelected.GetComponent<TGMenuItemButton>().selected = true;
                        }

                        FlightMissionScrollManager scrollManager = FindObjectOfType<FlightMissionScrollManager>();
                        if (scrollManager != null)
                        {
                            scrollManager.ReloadAllMissionsOnScreen();
                        }
                    }
                }
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
        else
        {
            //Deve desativar o botao de liberar e o texto das horas necessárias para libear
            if (BrilaNia.Billing.IsPurchased(gameObject.name.Split('-')[0]))
            {
                gameObject.SetActive(false);
                return;
            }


            // Only the item for the last selected bundle writes its text, so the shared label
            // shows that bundle's remaining hours.
            if (lastBundleSelected != null)
            {
                if (gameObject.name.StartsWith(lastBundleSelected))
                {
                    GameObject imageHours = GameObject.Find("IMAGE_HOURS_TO_UNLOCK");
                    if (imageHours != null)
                    {
                        imageHours.GetComponentInChildren<TextMeshProUGUI>().text = GetHoursText();
                    }
                }
            }
        }
    }

    public string GetHoursText()
    {
        float ownedHours = BrilaNia.Billing.GetCurrencyAmount(TGInAppsCurrencyName.FLIGHT_HOURS);
        // Example: required 10 and owned 3.5 pass 6.5 to GetFormattedTime.
        return "FLY +" + TGGameManager.GetFormattedTime(requiredHours - ownedHours, true) + "\nTO UNLOCK FOR FREE";
    }

    private void Billing_onPurchasedInApp(string obj)
    {
        CheckHours();
    }

    private void OnDestroy()
    {
        if (BrilaNia.Billing != null)
        {
            BrilaNia.Billing.onPurchasedInApp -= Billing_onPurchasedInApp;
        }

        TGMenuItemButton.onMenuItemSelected -= TGMenuItemButton_OnMenuItemSelected;
    }

}
