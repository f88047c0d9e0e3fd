/*
 * When the unlockmissions bundle is bought, marks flights 1 to 99 of every airplane family as
 * unlocked in PlayerPrefs. This happens only once, guarded by the ALL_MISSIONS_CLEARED flag. The
 * mission list for the saved bundle is then rebuilt. Family names come from the children of
 * familyScrollContent.
 */
using UnityEngine;

public class UnlockAllMissions : MonoBehaviour
{
    public FlightMissionScrollManager missionScrollManager;
    public Transform familyScrollContent;

    private void Start()
    {
        BrilaNia.Billing.onPurchasedInApp += BrilaNia_Billing_onPurchasedInApp;
    }

    private void OnDestroy()
    {
        // Unity's object check is false once Billing has been destroyed, and unsubscribing is then
        // skipped.
        if (BrilaNia.Billing)
        {
            BrilaNia.Billing.onPurchasedInApp -= BrilaNia_Billing_onPurchasedInApp;
        }
    }

    private void BrilaNia_Billing_onPurchasedInApp(string bundle)
    {
        if (bundle == "unlockmissions")
        {
            if (PlayerPrefs.GetInt("ALL_MISSIONS_CLEARED") == 0)
            {
                foreach (Transform family in familyScrollContent)
                {
                    for (int i = 1; i < 100; i++)
                    {
                        // Each child's name is used as the bundle in the unlock key.
                        PlayerPrefs.SetInt("MISSION_UNLOCKED_" + family.name + "_" + i.ToString(), 1);
                    }
                }
                PlayerPrefs.SetInt("ALL_MISSIONS_CLEARED", 1);
                PlayerPrefs.Save();

                //Recharge all missions if the unlockmission package is purchased
                missionScrollManager.StartUpdateScrollItems(PlayerPrefs.GetString("SELECTED_MISSION_BUNDLE"));
            }
        }
    }
}
