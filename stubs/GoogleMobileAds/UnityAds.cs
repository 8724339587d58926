// Stand-in for Google Mobile Ads' Unity Ads mediation adapter (no ad network here).
namespace GoogleMobileAds.Api.Mediation.UnityAds
{
    public static class UnityAds
    {
        public static void SetGDPRConsentMetaData(bool consent)
        {
        }
    }
}
