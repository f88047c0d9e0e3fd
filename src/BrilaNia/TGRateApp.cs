/*
 * Static helpers that open a prefilled review email and open the store review page for the current
 * build platform, both built from TGBuildConfig values.
 */
using UnityEngine;

public class TGRateApp : MonoBehaviour
{
    void Start()
    {
    }    

    /// <summary>
    /// The subject reads like "[REVIEW] Game - Apple iOS - 1.2(34)": underscores in the platform
    /// enum name become spaces.
    /// </summary>
    static public void SendEmail()
    {        
        string email = "review@studio.example";
        string subject = MyEscapeURL("[REVIEW] " + Application.productName + " - " + TGBuildConfig.BUILD_PLATFORM.ToString().Replace('_',' ') + " - " + TGBuildConfig.BUILD_VERSION + "(" + TGBuildConfig.BUILD_CODE_VERSION + ")");                       
        
        Application.OpenURL("mailto:" + email + "?subject=" + subject);
    }
    

    public static string MyEscapeURL(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }
    
    public static void StartRateApp()
    {
        // Platforms other than these three cases open nothing.
        switch (TGBuildConfig.BUILD_PLATFORM)
        {
            case TGPlatformTarget.Apple_iOS:
                // iTunes Store		
                string appId = string.Empty;

                // appId stays empty when the build type matches none of the three cases.
                switch (TGBuildConfig.BUILD_TYPE)
                {
                    case TGBuildType.Free:
                        appId = TGBuildConfig.IOS_FREE_APPID;
                        break;
                    case TGBuildType.Paid:
                        appId = TGBuildConfig.IOS_PAID_APPID;
                        break;
                    case TGBuildType.Premium:
                        appId = TGBuildConfig.IOS_PREMIUM_APPID;
                        break;
                }                    

                Debug.Log("StartRateApp - iOS iTunes Store");
                Application.OpenURL("itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?pageNumber=0&sortOrdering=1&type=Purple+Software&mt=8&id&id=" + appId);
                break;

            case TGPlatformTarget.Apple_MacOSX:
                // Mac App Store
                Debug.Log("StartRateApp - MacOSX" );
                Application.OpenURL(
                    "macappstore://userpub.itunes.apple.com/WebObjects/MZUserPublishing.woa/wa/addUserReview?&id=" + TGBuildConfig.MAC_PREMIUM_APPID
                );
                break;

            case TGPlatformTarget.Android_GooglePlay:
                Debug.Log("StartRateApp - GooglePlay");
                // Android opens the Play listing through the market scheme using the full bundle
                // id.
                Application.OpenURL("market://details?id=" + TGBuildConfig.FULL_BUNDLE_ID);
                break;
        }
    }
}
