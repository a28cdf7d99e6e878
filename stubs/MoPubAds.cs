// Stand-in for the MoPub ad service, which can't be had here: it only writes what was asked to the log.
using UnityEngine;

public static class MoPubAds
{
    public const string _interstitialOnSelectionId = "interstitial-on-selection";
    public const string _interstitialOnGpEndId = "interstitial-on-round-end";

    public static void loadAd(string adUnitId) => Debug.Log("MoPubAds.loadAd " + adUnitId);
    public static void showAd(string adUnitId) => Debug.Log("MoPubAds.showAd " + adUnitId);
    public static void showBanner() => Debug.Log("MoPubAds.showBanner");
    public static void hideBanner() => Debug.Log("MoPubAds.hideBanner");
}
