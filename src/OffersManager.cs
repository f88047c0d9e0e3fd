/*
 * Shows discount labels on offer buttons once in-app products arrive, and toggles the banner ad
 * around the offers window. Outside Play Store builds the labels start hidden and are filled when
 * billing reports its products; Play Store builds deactivate this object. The window starts
 * closed.
 */
using UnityEngine;

public class OffersManager : MonoBehaviour
{
    public UIBitmapFont[] offersText;

    public GameObject windowOffers;

    void Start()
    {
        if (TGBuildConfig.BUILD_TYPE != TGBuildType.PlayStore)
        {
            foreach (UIBitmapFont t in offersText)
            {
                t.transform.parent.gameObject.SetActive(false);
            }
            BrilaNia.Billing.onReceivedInApps += OnReceivedInApps;
        }
        else
        {
            gameObject.SetActive(false);
        }
        windowOffers.SetActive(false);
    }



    void OnReceivedInApps()
    {
        foreach (UIBitmapFont t in offersText)
        {
            foreach (TGInAppPurchase inapp in TGInApps.INAPPS)
            {
                // A label's grandparent name must equal an in-app bundle; the first match reveals
                // its parent and sets the discount text.
                if (inapp.bundle == t.transform.parent.parent.name)
                {
                    t.transform.parent.gameObject.SetActive(true);
                    
                    t.text = inapp.packDiscountText;
                    break;
                }
            }
        }
    }

    public void OnOpenOffers()
    {
        if (BrilaNia.Ads != null)
        {
            BrilaNia.Ads.HideBanner();
        }
    }

    public void OnCloseOffers()
    {
        if (BrilaNia.Ads != null)
        {
            BrilaNia.Ads.ShowBanner();
        }
    }


}
