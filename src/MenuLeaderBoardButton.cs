/*
 * Shows the signed-in player's avatar and name, opens the leaderboard, and refreshes both when the
 * social service reports new information. Play Store builds deactivate the object in Start, though
 * the rest of Start still runs.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class MenuLeaderBoardButton : MonoBehaviour
{
	public RawImage PlayerAvatar;
	public TextMeshProUGUI PlayerName;

    /// <summary>
    /// These flags pair subscription with removal: OnDestroy unsubscribes only if Start ran, and
    /// Start skips subscribing if destruction already happened.
    /// </summary>
    bool started = false;
    bool destroyed = false;
	void Start ()
    {
        if(TGBuildConfig.BUILD_TYPE == TGBuildType.PlayStore)
        {
            gameObject.SetActive(false);
        }
        PlayerAvatar.texture = BrilaNia.Social.GetUserAvatar();

        PlayerName.text = BrilaNia.Social.GetUserName();

        if (!destroyed)
        {
            BrilaNia.Social.onUpdatedSocialInformation += Social_onUpdatedSocialInformation;
        }

        started = true;
	}

    private void OnDestroy()
    {
        if (started)
        {
            BrilaNia.Social.onUpdatedSocialInformation -= Social_onUpdatedSocialInformation;
        }
        destroyed = true;
    }

    private void Social_onUpdatedSocialInformation(Texture2D PlayerPhoto, string Playertext)
    {
        
        // A new photo is also copied to every mission button whose mission type is Custom; a null
        // or empty name keeps the current one.
        if (PlayerPhoto != null)
        {
            PlayerAvatar.texture = PlayerPhoto;

            FlightMissionButton[] lstMissions = FindObjectsOfType<FlightMissionButton>();

            for (int q = 0; q < lstMissions.Length; q++)
            {

                if (lstMissions[q] != null && lstMissions[q].myMission != null)
                {
                    if (lstMissions[q].myMission.MISSION_TYPE == FlightMission.MissionTypes.Custom)
                    {
                        lstMissions[q].playerAvatar.texture = PlayerPhoto;
                    }
                }
            }
        }

        if (Playertext != null && Playertext.Length > 0)
        {
            PlayerName.text = Playertext;
        }
            
    }

    public void ShowLeaderBoard()
    {
        BrilaNia.Social.ShowLeaderboard();
    }



}
