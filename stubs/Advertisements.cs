// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service: no ad is ever ready here, so
// isShowing reads false; only a test sets it.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool isShowing { get; set; }
    }
}
