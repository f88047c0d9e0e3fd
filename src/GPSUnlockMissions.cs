/*
 * Listens for completed in-app purchases from the billing system; when the purchased bundle
 * matches this object's name, it shows the edit-mission button and hides this object. It
 * subscribes in Start and unsubscribes in OnDestroy.
 */
using System.Runtime.CompilerServices;
using TMPro;

using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

public class GPSUnlockMissions : MonoBehaviour {
	public GameObject editMissionButton;

	// Use this for initialization
	void Start () {
        BrilaNia.Billing.onPurchasedInApp += Billing_onPurchasedInApp;
    }

    private void Billing_onPurchasedInApp(string bundle) {
        // The GameObject's name serves as the product bundle key, so renaming it breaks the match.
        if (bundle == this.gameObject.name) {
            editMissionButton.SetActive(true);
            this.gameObject.SetActive(false);
        }
    }

    void OnDestroy () {
        if (BrilaNia.Billing) BrilaNia.Billing.onPurchasedInApp -= Billing_onPurchasedInApp;
    }
}
