using UnityEngine.Advertisements;

public static class AdsController
{
    /// <summary>
    /// Shows an ad unless the player has bought them off.
    /// </summary>
    public static void ShowAds()
    {
        if (Account.IsAdsEnabled)
        {
            Advertisement.Show();
        }
    }
}
