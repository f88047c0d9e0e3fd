/*
 * Keeps the Canvas in step with the banner ad. It subscribes to Ads.onBannerShow while enabled,
 * and on Start, on enable and on each banner event it passes the Canvas to
 * Ads.CheckBannerDisplayed.
 */
using UnityEngine;
using UnityEngine.UI;
using static BrilaNia;

[RequireComponent(typeof(Canvas))]
[RequireComponent(typeof(CanvasScaler))]

public class TGCanvasResizer : MonoBehaviour {
    Canvas myCanvas;

    private void Start() {
        OnBannerShow();
    }

    void OnEnable() {
        Ads.onBannerShow += OnBannerShow;
        if (myCanvas == null) {
            myCanvas = GetComponent<Canvas>();
        }
        OnBannerShow();
    }

    void OnDisable() {
        if (Ads != null) {
            Ads.onBannerShow -= OnBannerShow;
        }
    }

    void OnBannerShow() {
        if (myCanvas == null) {
            myCanvas = GetComponent<Canvas>();
        }
        if (myCanvas != null) {
            Ads.CheckBannerDisplayed(myCanvas);
        }
    }
}
