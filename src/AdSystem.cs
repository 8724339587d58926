/*
 * Runs Google Mobile Ads interstitial and rewarded-video ads from one singleton. Init loads each
 * kind of ad, and later loads happen half a second after a failure, a close or a reward. A show
 * request plays a loaded ad at once. Otherwise it resets that ad's attempt count, starts a load
 * and stores a one-shot action that the loaded event runs to show the ad. Init must run before
 * either show method, because both use the ad objects that Init creates.
 */
using System;
using System.Collections;
using UnityEngine;

using GoogleMobileAds.Api;
using GoogleMobileAds.Api.Mediation.UnityAds;

public class AdSystem : SingletonMonoBehaviour<AdSystem>
{
    const int MaxAdReloadAttempts = 5;
    /// <summary>
    /// Delay in seconds before every retry or reload, applied through WaitForReloadRoutine.
    /// </summary>
    const float ReloadWaitingTime = 0.5f;

    InterstitialAd interstitialAd;
    /// <summary>
    /// One-shot action set by ShowInterstitialVideo when no ad is ready; the next loaded event runs
    /// it and then clears it.
    /// </summary>
    Action onInterstitialAdLoaded;
    int interstitialAdReloadAttempCount;

    RewardBasedVideoAd rewardBasedVideoAd;
    Action onRewardBasedVideoAdLoaded;
    Action onRewardedVideoCompleted;
    Action onRewardedVideoHidden;
    int rewardBasedVideoReloadAttempCount;

    #region Setup
    public void Init(string id)
    {
        // Once the interstitial exists, a second Init returns here, so the SDK is not initialized
        // again and no handler is subscribed twice.
        if (interstitialAd != null) return;

        MobileAds.Initialize(id);

        UnityAds.SetGDPRConsentMetaData(true);

        interstitialAd = new InterstitialAd(SingletonScriptableObject<Config>.Instance.AdSystemInterstitialID);
        interstitialAd.OnAdLoaded += OnInstertitialAdLoaded;
        interstitialAd.OnAdFailedToLoad += OnInstertitialAdFailedToLoad;
        interstitialAd.OnAdClosed += OnInterstitialAdClosed;
        LoadInterstitialAd();

        // The rewarded ad is the SDK's shared Instance rather than a new object, so its ad unit ID
        // is passed at each load instead of here.
        rewardBasedVideoAd = RewardBasedVideoAd.Instance;
        rewardBasedVideoAd.OnAdLoaded += OnRewardBasedAdLoaded;
        rewardBasedVideoAd.OnAdFailedToLoad += OnRewardBasedAdFailedToLoad;
        rewardBasedVideoAd.OnAdRewarded += OnRewardBasedAdRewarded;
        rewardBasedVideoAd.OnAdClosed += OnRewardBasedAdClosed;
        LoadRewardedBasedAd();
    }

    public void ShowBanner()
    {

    }

    public void HideBanner()
    {

    }

    public void ShowInterstitialVideo()
    {
        if (interstitialAd.IsLoaded())
            interstitialAd.Show();
        else
        {
            // Resetting the count first means a show request always starts at least one load, even
            // after earlier retries reached the cap.
            interstitialAdReloadAttempCount = 0;
            LoadInterstitialAd();
            onInterstitialAdLoaded = () => interstitialAd.Show();
        }
    }

    public void ShowRewardedVideo(Action onRewardedVideoCompleted, Action onRewardedVideoHidden = null)
    {
        // The callbacks are stored before the readiness check, so they also apply when the ad is
        // shown later from the loaded event. Each call replaces the ones from the previous call.
        this.onRewardedVideoCompleted = onRewardedVideoCompleted;
        this.onRewardedVideoHidden = onRewardedVideoHidden;

        if (rewardBasedVideoAd.IsLoaded())
            rewardBasedVideoAd.Show();
        else
        {
            rewardBasedVideoReloadAttempCount = 0;
            LoadRewardedBasedAd();
            onRewardBasedVideoAdLoaded = () => rewardBasedVideoAd.Show();
        }
    }
    #endregion

    #region Interstitial video callbacks
    void LoadInterstitialAd()
    {
        interstitialAdReloadAttempCount++;
        // The counter rises before the check, so at most four loads run between successful loads or
        // show requests; a show request starts the count again.
        if (interstitialAdReloadAttempCount >= MaxAdReloadAttempts) return;

        AdRequest request;
        if (string.IsNullOrEmpty(SingletonScriptableObject<Config>.Instance.adSystemTestDeviceID))
            request = new AdRequest.Builder().Build();
        else
            request = new AdRequest.Builder().AddTestDevice(SingletonScriptableObject<Config>.Instance.adSystemTestDeviceID).Build();

        interstitialAd.LoadAd(request);
    }

    void OnInstertitialAdLoaded(object sender, EventArgs args)
    {
        onInterstitialAdLoaded?.Invoke();
        onInterstitialAdLoaded = null;

        interstitialAdReloadAttempCount = 0;
    }

    void OnInstertitialAdFailedToLoad(object sender, EventArgs args)
    {
        Debug.LogException(new Exception(args.ToString()));

        // Each failure schedules another load, so the chain goes on until a load succeeds or the
        // counter cap stops it.
        StartCoroutine(WaitForReloadRoutine(LoadInterstitialAd));
    }

    /// <summary>
    /// After an interstitial closes, the next one is loaded so that a later show can play at once.
    /// </summary>
    void OnInterstitialAdClosed(object sender, EventArgs args)
    {
        StartCoroutine(WaitForReloadRoutine(LoadInterstitialAd));
    }
    #endregion

    #region Rewarded video callbacks
    void LoadRewardedBasedAd()
    {
        rewardBasedVideoReloadAttempCount++;
        if (rewardBasedVideoReloadAttempCount >= MaxAdReloadAttempts) return;

        // The shared instance is fetched again before every load.
        rewardBasedVideoAd = RewardBasedVideoAd.Instance;

        AdRequest request;
        if (string.IsNullOrEmpty(SingletonScriptableObject<Config>.Instance.adSystemTestDeviceID))
            request = new AdRequest.Builder().Build();
        else
            request = new AdRequest.Builder().AddTestDevice(SingletonScriptableObject<Config>.Instance.adSystemTestDeviceID).Build();

        rewardBasedVideoAd.LoadAd(request, SingletonScriptableObject<Config>.Instance.AdSystemRewardedID);
    }

    void OnRewardBasedAdLoaded(object sender, EventArgs args)
    {
        onRewardBasedVideoAdLoaded?.Invoke();
        onRewardBasedVideoAdLoaded = null;

        rewardBasedVideoReloadAttempCount = 0;
    }

    void OnRewardBasedAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.LogException(new Exception(args.Message));

        StartCoroutine(WaitForReloadRoutine(LoadRewardedBasedAd));
    }

    void OnRewardBasedAdRewarded(object sender, Reward args)
    {
        // Completion runs 0.1 seconds later in a coroutine rather than inside the SDK event
        // itself.
        if (onRewardedVideoCompleted != null)
            StartCoroutine(OnRewardedVideoCompletedRoutine());

        StartCoroutine(WaitForReloadRoutine(LoadRewardedBasedAd));
    }

    void OnRewardBasedAdClosed(object sender, EventArgs args)
    {
        // The hidden callback runs on every close, whether or not a reward was given.
        onRewardedVideoHidden?.Invoke();

        StartCoroutine(WaitForReloadRoutine(LoadRewardedBasedAd));
    }
    #endregion

    #region Common
    /// <summary>
    /// Delays the given load by ReloadWaitingTime seconds so that retries are not sent back to
    /// back.
    /// </summary>
    IEnumerator WaitForReloadRoutine(Action reload)
    {
        yield return new WaitForSeconds(ReloadWaitingTime);

        reload();
    }

    IEnumerator OnRewardedVideoCompletedRoutine()
    {
        yield return new WaitForSeconds(0.1f);

        onRewardedVideoCompleted();
    }
    #endregion
}
