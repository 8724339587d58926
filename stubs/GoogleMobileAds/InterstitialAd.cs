// Stand-in for Google Mobile Ads' InterstitialAd (no ad network here).
namespace GoogleMobileAds.Api
{
    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            Load();
        }
    }
}
