using UnityEngine;

/// <summary>
/// Opens the store's page of the studio's other games.
/// </summary>
public static class TGMoreGames
{
    public static void ShowMoreGames()
    {
        Application.OpenURL("market://search?q=pub:" + TGRateApp.MyEscapeURL(TGBuildConfig.COMPANY_NAME));
    }
}
