// Stand-in for the game's AdsManager, which shows the ad networks' ads (AdMob, Unity Ads, Vungle)
// through their SDKs: it serves no real ad. Each call logs the ad it would show and records it in
// order, so a host can read what was asked for.
using System.Collections.Generic;
using UnityEngine;

public static class AdsManager
{
    public static List<string> asked = new List<string>();
    // The banner counts as shown until DestroyAdmobBanner.
    public static bool bannerShown;

    static void Ask(string ad)
    {
        Debug.Log("Ad: " + ad);
        asked.Add(ad);
    }

    public static void ShowAdmobBanner() { Ask("AdmobBanner"); bannerShown = true; }
    public static void DestroyAdmobBanner() { Ask("DestroyAdmobBanner"); bannerShown = false; }
    public static void ShowAdmobInterstitial() { Ask("AdmobInterstitial"); }
    public static void ShowUnityAd() { Ask("UnityAd"); }
    public static void ShowVungleAd() { Ask("VungleAd"); }
    public static void ShowAd() { Ask("PriorityAd"); }
}
