using UnityEngine;

/// <summary>
/// Test buttons that forward straight to the static AdsManager calls; nothing is stored here.
/// </summary>
public class ADSTEST : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void banner()
    {
        AdsManager.ShowAdmobBanner();
    }

    public void intertial()
    {
        AdsManager.ShowAdmobInterstitial();
    }

    public void unityads()
    {
        AdsManager.ShowUnityAd();
    }
}
