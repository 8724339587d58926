// Stand-in for Google Mobile Ads' RewardBasedVideoAd (no ad network here).
using System;

namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd : Ad
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();

        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            Load();
        }

        protected override void Watched()
        {
            // Always rewards one coin; real rewards come from the ad unit's settings.
            OnAdRewarded?.Invoke(this, new Reward { Type = "coins", Amount = 1 });
        }
    }
}
