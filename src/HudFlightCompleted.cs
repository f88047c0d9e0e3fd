/*
 * Fills the end-of-flight panel when it is enabled. It hides the mission status, toggles objects
 * by login state and mission type, and then shows either the success view or the failure view. The
 * success view gives the flight number, waypoints, earned hours and rank. Earned hours get a 10%
 * bonus for completed objectives and another after a rewarded video, and they are credited to the
 * FlightHours currency and reported as a leaderboard score. A rewarded video on the failure view
 * revives the aircraft and closes the panel.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class HudFlightCompleted : MonoBehaviour
{
    public TextMeshProUGUI FlightNumber;
    public TextMeshProUGUI Hours;
    public TextMeshProUGUI Objectives;
    public TextMeshProUGUI TotalHours;
    public TextMeshProUGUI Ranking;
    public TextMeshProUGUI waypoints;
    public GameObject[] ObjsTodisableIfDisconnected;
    public GameObject[] ObjsTodisableIfFSmission;
    public GameObject MissionFailed;
    public GameObject AllInCaseOfFail;
    public GameObject Header;
    public GameObject MenuBtnFailed;
    public GameObject VideoBtnFailed;
    public GameObject TopBorder;
    public GameObject TopBorderFailed;
    public GameObject WatchVideoHoursBtn;
    public GameObject video10;
    private float currentFlightHour;
    private bool AfterVideo;
    /// <summary>
    /// Hours earned before any bonus, captured on the first fill so a second fill after the video
    /// multiplies the base rather than an already boosted value.
    /// </summary>
    private float previousValue;

    private void Start()
    {
        AfterVideo = false;
    }

    private void OnEnable()
    {        
        TGAircraftFacade.hudControls.missionStatus.gameObject.SetActive(false);
        CheckConectivity();
    }

    private void CheckConectivity()
    {
        bool connected = BrilaNia.Social.userIsLoggedIn;

        for (int i = 0; i < ObjsTodisableIfDisconnected.Length; i++)
        {
            ObjsTodisableIfDisconnected[i].SetActive(connected);
        }

        if (TGGameManager.isFsMission)
        {
            for (int i = 0; i < ObjsTodisableIfFSmission.Length; i++)
            {
                ObjsTodisableIfFSmission[i].SetActive(false);
            }
        }
        FillTexts();
    }

    private void FillTexts()
    {
        if (HUDMissionStatus.MissionCompleted)
        {
            MissionFailed.SetActive(false);
            AllInCaseOfFail.SetActive(true);
            Header.SetActive(true);
            MenuBtnFailed.SetActive(false);
            VideoBtnFailed.SetActive(false);
            TopBorder.SetActive(true);
            TopBorderFailed.SetActive(false);

            if (TGGameManager.isFsMission)
            {
                int currentFsMission = PlayerPrefs.GetInt("LAST_FSMISSION_SELECTED");
                // Missions 1 to 9 are padded to two digits, so 5 shows as "Flight 05".
                if (currentFsMission < 10 && currentFsMission > 0)
                {
                    FlightNumber.text = "Flight 0" + currentFsMission;
                }
                else
                {
                    FlightNumber.text = "Flight " + (currentFsMission);
                }
            }
            else
            {
                FlightNumber.text = "Flight " + PlayerPrefs.GetString("SELECTED_MISSION_FLIGHT_NUMBER","TUTORIAL");
                // Passed waypoints are the total minus those still left; 7 in total with 2 left
                // shows "Waypoints 5 / 7".
                waypoints.text = "Waypoints " + (TGGameManager.Instance.totalWaypoints - TGGameManager.Instance.waypointsToPass.Count) + " / " + TGGameManager.Instance.totalWaypoints;
                // Objectives are shown only when every waypoint is passed and the mission had any;
                // this flag then drives the bonus below.
                Objectives.gameObject.SetActive(TGGameManager.Instance.waypointsToPass.Count == 0 && TGGameManager.Instance.totalWaypoints > 0);
            }
            Hours.text = TGGameManager.GetFlightHour();
            if (!AfterVideo)
                previousValue = TGGameManager.Instance.FlightHours;
            // A base of 2.0 hours with objectives met and a watched video gives 2.0 × 1.2 = 2.4.
            float multiplier = 1;
            if (Objectives.gameObject.activeSelf)
                multiplier += 0.1f;
            if (AfterVideo)
            {
                multiplier += 0.1f;
                video10.SetActive(true);
            }
                TGGameManager.Instance.FlightHours = previousValue * multiplier;
            // The starting total is the larger of the FlightHours balance and the leaderboard high
            // score.
            currentFlightHour = BrilaNia.Billing.GetCurrencyAmount(TGInAppsCurrencyName.FlightHours);

            if (BrilaNia.Social != null)
            {
                float score = BrilaNia.Social.GetUserHighScore().score_number;
                if (score > currentFlightHour)
                    currentFlightHour = score;
            }
            
            BrilaNia.Social.ReportScore(((long)(currentFlightHour + TGGameManager.Instance.FlightHours)));
            var result = currentFlightHour + TGGameManager.Instance.FlightHours;
            // The balance is only written when the earned hours are positive.
            if (result > currentFlightHour)
                BrilaNia.Billing.SetCurrentyAmount(TGInAppsCurrencyName.FlightHours, result);

            TotalHours.text = TGGameManager.GetFormattedTime(TGGameManager.Instance.FlightHours, false);

            // A rank of int.MaxValue is treated as unranked, so the social objects are hidden
            // instead of showing a number.
            if (BrilaNia.Social.GetUserHighScore().rank == int.MaxValue)
            {
                for (int i = 0; i < ObjsTodisableIfDisconnected.Length; i++)
                {
                    ObjsTodisableIfDisconnected[i].SetActive(false);
                }
            }
            else
            {
                Ranking.text = "#" + BrilaNia.Social.GetUserHighScore().rank.ToString();
            }
        }
        else
        {
            FlightNumber.text = "Flight " + PlayerPrefs.GetString("SELECTED_MISSION_FLIGHT_NUMBER", "TUTORIAL");
            MissionFailed.SetActive(true);
            AllInCaseOfFail.SetActive(false);
            Header.SetActive(false);
            MenuBtnFailed.SetActive(true);
            VideoBtnFailed.SetActive(true);
            TopBorder.SetActive(false);
            TopBorderFailed.SetActive(true);
        }
        Time.timeScale = 1;
        BrilaNia.PauseGame(true);
    }

    public void GoToMenu()
    {
        TGAircraftFacade.returnT0MainMenu();
    }

    public void WatchVideoToEarnHours()
    {
        // Removing before adding keeps the handler from being attached twice when the button is
        // pressed again.
        BrilaNia.Ads.onRewardedCompleted -= RewardedCompletedHours;
        BrilaNia.Ads.onRewardedCompleted += RewardedCompletedHours;
        BrilaNia.Ads.ShowRewarded();
    }

    private void RewardedCompletedHours()
    {
        // Detaches itself so a later rewarded video does not grant this bonus again.
        BrilaNia.Ads.onRewardedCompleted -= RewardedCompletedHours;
        AfterVideo = true;
        // Takes back the hours credited by the first fill so the refill below credits the boosted
        // amount in their place. A balance of 10 plus 2 earned is 12; spending 2 gives 10, and the
        // refill adds 2.4 for 12.4, as long as the high score is not larger than the balance.
        BrilaNia.Billing.ExpendCurrencyAmount(TGInAppsCurrencyName.FlightHours, TGGameManager.Instance.FlightHours);
        FillTexts();
        WatchVideoHoursBtn.SetActive(false);
        BrilaNia.PauseGame(true);
    }

    public void WatchVideo()
    {
        BrilaNia.Ads.onRewardedCompleted -= RewardedCompleted;
        BrilaNia.Ads.onRewardedCompleted += RewardedCompleted;
        BrilaNia.Ads.ShowRewarded();
    }

    private void RewardedCompleted()
    {
        // Revives the aircraft and hides the panel; the handler is removed so later videos do not
        // revive again.
        TGAircraft.aircraft.destroyAircraft.ReviveAirplane();
        BrilaNia.Ads.onRewardedCompleted -= RewardedCompleted;
        gameObject.SetActive(false);
    }
}
