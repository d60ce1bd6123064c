using UnityEngine;

/// <summary>
/// UI hooks for ad buttons; each method only forwards to the matching static AdsManager call.
/// </summary>
public class AdsScript : MonoBehaviour
{

    public GameObject chartboostRewardVideoButton;

    #region Mustang
    /// <summary>
    /// Unity Ad
    /// </summary>
    public void ShowUnityAd()
    {
        AdsManager.ShowUnityAd();
    }

    /// <summary>
    /// Admob Interstitial Ad
    /// </summary>
    public void ShowInterstitial()
    {
        AdsManager.ShowAdmobInterstitial();
    }

    /// <summary>
    /// Admob Banner Ad
    /// </summary>
    public void ShowBanner()
    {
        AdsManager.ShowAdmobBanner();
    }

    /// <summary>
    /// Destroy Admob Banner Ad
    /// </summary>
    public void DestroyBanner()
    {
        AdsManager.DestroyAdmobBanner();
    }

    /// <summary>
    /// Show Vungle Ad
    /// </summary>
    public void ShowVungleAd()
    {
        AdsManager.ShowVungleAd();
    }

    /// <summary>
    /// Show Ad based on Top Bidder
    /// </summary>
    public void ShowPriorityAd()
    {
        // Which network serves the ad is decided inside AdsManager.ShowAd, not here.
        AdsManager.ShowAd();
    }
    #endregion
}
