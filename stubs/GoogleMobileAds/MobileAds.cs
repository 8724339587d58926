// Stand-in for Google Mobile Ads' MobileAds (no ad network here).
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        // While true, every ad load fails (OnAdFailedToLoad) on the next frame.
        public static bool FailLoads;

        public static void Initialize(string appId)
        {
            Debug.Log("MobileAds.Initialize " + appId);
        }
    }
}
