/*
 * Drives a single modal message panel: a Show method sets currentType, hides every button, writes
 * the text and enables only the buttons that type needs, then activates the panel. Button handlers
 * and the Escape key later branch on currentType, so it must match the message on screen. Actions
 * are forwarded to the ButtonBackScript and SaveCustomRoute objects found in the scene.
 */
using TMPro;
using UnityEngine;

public class MessageBox : MonoBehaviour
{
    public TextMeshProUGUI textMessage;

    public GameObject buyUnlockAll;
    public GameObject OKButton;
    public GameObject YesButton;
    public GameObject NoButton;
    public GameObject OverwriteButton;
    public GameObject SaveNewButton;

    /// <summary>
    /// Set by each Show method and read by Update and the button handlers to decide what a click or
    /// Escape does.
    /// </summary>
    public MessageType currentType;

    private ButtonBackScript buttonBack;
    private SaveCustomRoute saveButton;
    // Start is called before the first frame update
    void Start()
    {
        // Cached once at Start; OKButtonClick and YesButtonClick use these references, so both
        // objects must exist in the scene when this component starts.
        buttonBack = FindObjectOfType<ButtonBackScript>();
        saveButton = FindObjectOfType<SaveCustomRoute>(); ;
    }

    // Update is called once per frame
    void Update()
    {
        //nao coloquei para o scanBar (que faz o reload da missao) porque pode acontecer da
        // pessoa apertar o esc sem querer e recarregar
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape maps to the choice that changes nothing already stored: OK for notices, No
            // for confirmations, and Save New rather than Overwrite; each of the twelve
            // MessageType values has a case here.
            switch (currentType)
            {
                case MessageType.FirstAirport:
                case MessageType.LastAirport:
                case MessageType.TwoAirports:
                case MessageType.DifferentPoint:
                case MessageType.UnlockAirports:
                case MessageType.MissionSaved:
                case MessageType.MissionDeleted:
                case MessageType.DifferentCity:
                case MessageType.DifferentAirport:
                    OKButtonClick();
                    break;

                case MessageType.BackToMenuLoseChanges:
                case MessageType.ConfirmDelete:
                    NoButtonClick();
                    break;

                case MessageType.SaveNewOrOverwrite:
                    SaveNewButtonClick();
                    break;
            }              
        }
    }

    /// <summary>
    /// Same layout as ShowMessage(MissionSaved) but with the route name in the text; setting
    /// MissionSaved means OK later returns to the main screen.
    /// </summary>
    public void ShowRouteSavedMessage(string routeName)
    {
        currentType = MessageType.MissionSaved;
        OKButton.SetActive(false);
        YesButton.SetActive(false);
        NoButton.SetActive(false);
        OverwriteButton.SetActive(false);
        SaveNewButton.SetActive(false);
        buyUnlockAll.SetActive(false);

        textMessage.text = routeName + " saved successfully.";
        OKButton.SetActive(true);
        gameObject.SetActive(true);
    }
    public void ShowMessage(MessageType type)
    {
        currentType = type;
        // Every button is hidden first so buttons from the previous message never stay visible;
        // the switch then re-enables only the ones this type uses.
        OKButton.SetActive(false);
        YesButton.SetActive(false);
        NoButton.SetActive(false);
        OverwriteButton.SetActive(false);
        SaveNewButton.SetActive(false);
        buyUnlockAll.SetActive(false);

        switch (type)
        {
            case MessageType.FirstAirport:
                textMessage.text = "The first point of a Route has to be an Airport.";
                OKButton.SetActive(true);
                break;
            case MessageType.LastAirport:
                textMessage.text = "The Route must end in an Airport.";
                OKButton.SetActive(true);
                break;
            case MessageType.TwoAirports:
                textMessage.text = "The route must have at least two Airports.";
                OKButton.SetActive(true);
                break;
            case MessageType.DifferentPoint:
                textMessage.text = "Select a different waypoint.";
                OKButton.SetActive(true);
                break;
            // The only message that shows the buy-all panel alongside OK.
            case MessageType.UnlockAirports:
                textMessage.text = "You haven't unlocked this airport to takeoff. You can buy all airports below.";
                buyUnlockAll.SetActive(true);
                OKButton.SetActive(true);
                break;
            case MessageType.BackToMenuLoseChanges:
                textMessage.text = "Return to menu and lose any unsaved changes ?";
                YesButton.SetActive(true);
                NoButton.SetActive(true);
                break;
            case MessageType.SaveNewOrOverwrite:
                textMessage.text = "Save as new Route or overwrite old Route ?";
                OverwriteButton.SetActive(true);
                SaveNewButton.SetActive(true);
                break;
            case MessageType.MissionSaved:
                textMessage.text = "Route saved successfully."; 
                OKButton.SetActive(true);
                break;
            case MessageType.ConfirmDelete:
                textMessage.text = "Confirm route deletion ?";
                YesButton.SetActive(true);
                NoButton.SetActive(true);
                break;
            case MessageType.MissionDeleted:
                textMessage.text = "Route deleted.";
                OKButton.SetActive(true);
                break;
            case MessageType.DifferentCity:
                textMessage.text = "Select a point on the previous city.";
                OKButton.SetActive(true);
                break;
            case MessageType.DifferentAirport:
                textMessage.text = "The destination airport must be different from the origin airport.";
                OKButton.SetActive(true);
                break;             
        }
        gameObject.SetActive(true);
    }

    public void OKButtonClick()
    {
        // After a save or delete, OK returns to the main screen, passing true; any other OK just
        // hides the panel.
        if (currentType == MessageType.MissionSaved || currentType == MessageType.MissionDeleted)
        {
            buttonBack.BackToMainScreen(true);
        }
        gameObject.SetActive(false);

    }

    public void YesButtonClick()
    {
        // Yes acts only for the two confirmation types; for any other currentType the click does
        // nothing.
        if (currentType == MessageType.ConfirmDelete)
        {
            saveButton.DeleteMission();

        }
        else if (currentType == MessageType.BackToMenuLoseChanges)
        {
            buttonBack.BackToMainScreen(false);
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Dismisses without acting; Escape also uses it to cancel the confirmation types.
    /// </summary>
    public void NoButtonClick()
    {
        gameObject.SetActive(false);
    }

    public void OverwriteButtonClick()
    {
        // Unlike the Yes path, SaveCustomRoute is looked up again on every click instead of using
        // the cached reference.
        FindObjectOfType<SaveCustomRoute>().OverwriteCustomMission();
    }

    public void SaveNewButtonClick()
    {
        FindObjectOfType<SaveCustomRoute>().SaveCurrentAsNewMission();
    }

    /// <summary>
    /// Each value selects one text and button set in ShowMessage and one Escape action in Update.
    /// </summary>
    public enum MessageType
    {
        FirstAirport,
        LastAirport,
        TwoAirports,
        DifferentPoint,
        UnlockAirports,
        BackToMenuLoseChanges,
        SaveNewOrOverwrite,
        MissionSaved,
        ConfirmDelete,
        MissionDeleted,
        DifferentCity,
        DifferentAirport
    }
}
