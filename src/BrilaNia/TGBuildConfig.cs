/*
 * Holds build settings as public static fields of one class with no methods, so any code can read
 * or reassign them before or during a build. Store values come in parallel groups: free, paid and
 * premium for each mobile store, plus desktop and web entries. BUILD_TYPE, BUILD_PLATFORM and the
 * Android fields name the edition and target.
 */
using UnityEngine;

// Configuration file for the TGBuildScript.

public class TGBuildConfig
{

    /// <summary>
    /// Has no initializer, so until something assigns it, it holds the enum's zero value, and so
    /// does BUILD_PLATFORM below.
    /// </summary>
    public static TGAndroidProcessor ANDROID_PROCESSOR;
    public static TGPlatformTarget BUILD_PLATFORM;

    /// <summary>
    /// Each store and edition has its own name field, and several hold the same text, so changing
    /// one name leaves the others as they are.
    /// </summary>
    public static string APPLICATION_NAME_AMAZON = "FlyWings 2017 Flight Simulator Premium";
    public static string APPLICATION_NAME_BLACKBERRY = "FlyWings 2017 Flight Simulator Premium Edition";
    public static string APPLICATION_NAME_GPLAY_FREE = "FlyWings 2017 Flight Simulator Free";
    public static string APPLICATION_NAME_GPLAY_PAID = "FlyWings 2017 Flight Simulator HD";
    public static string APPLICATION_NAME_GPLAY_PREMIUM = "FlyWings 2017 Flight Simulator Premium Edition";
    public static string APPLICATION_NAME_IOS_FREE = "FlyWings 2017 Flight Simulator Free";
    public static string APPLICATION_NAME_IOS_PAID = "FlyWings 2017 Flight Simulator HD";
    public static string APPLICATION_NAME_IOS_PREMIUM = "FlyWings 2017 Flight Simulator Premium Edition";
    public static string APPLICATION_NAME_MACOSX = "FlyWings 2017 Flight Simulator Premium Edition";
    public static string APPLICATION_NAME_WEBGL = "FlyWings 2017 Flight Simulator 2017";
    public static string APPLICATION_NAME_WINDOWS = "FlyWings 2017 Flight Simulator Premium Edition";

    public static string COMPANY_NAME = "Pelbetec Games";
    /// <summary>
    /// The version and the build code are separate strings, and nothing here derives one from the
    /// other.
    /// </summary>
    public static string BUILD_VERSION = "3.5.5";
    public static string BUILD_CODE_VERSION = "35506";
    public static string BUNDLE_ID = "flywings2017flightsimulator";
    public static string FULL_BUNDLE_ID = "com.thetisgames.googleplay.flywings2017flightsimulator.paid";

    // BUILD IDS
    public static string IOS_TEAM_ID = "YOUR_IOS_TEAM_ID";

    /// <summary>
    /// Each iOS or Mac edition pairs a SKU with an app id, kept apart per edition.
    /// </summary>
    public static string IOS_FREE_SKU = "20161217";
    public static string IOS_FREE_APPID = "YOUR_IOS_FREE_APP_ID";

    public static string IOS_PAID_SKU = "20161218";
    public static string IOS_PAID_APPID = "YOUR_IOS_PAID_APP_ID";

    public static string IOS_PREMIUM_SKU = "520161217";
    public static string IOS_PREMIUM_APPID = "6";

    public static string MAC_PREMIUM_SKU = "20161219";
    public static string MAC_PREMIUM_APPID = "YOUR_MAC_PREMIUM_APP_ID";

    public static string GPLAY_FREE_PUBLIC_KEY = "YOUR_GPLAY_FREE_PUBLIC_KEY";
    public static string GPLAY_PAID_PUBLIC_KEY = "YOUR_GPLAY_PAID_PUBLIC_KEY";
    public static string GPLAY_PREMIUM_PUBLIC_KEY = "pbk3";
    public static string GPLAY_LEADERBOARD = "YOUR_GPLAY_LEADERBOARD_ID";
    public static string GPLAY_LEADERBOARD_APP_ID = "YOUR_GPLAY_LEADERBOARD_APP_ID";
    public static string GPLAY_KEYSTORE_PASSWORD = "YOUR_KEYSTORE_PASSWORD";
    public static string WINDOWS_KEYSTORE_PASSWORD = "YOUR_KEYSTORE_PASSWORD";

    /// <summary>
    /// The defaults select the paid edition, a split Android binary and ASTC textures.
    /// </summary>
    public static TGBuildType BUILD_TYPE = TGBuildType.Paid;
    public static bool SPLIT_ANDROID_BINARY = true;
    public static TGAndroidTexture ANDROID_TEXTURE = TGAndroidTexture.Android_ASTC;
}
