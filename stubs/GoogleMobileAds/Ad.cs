// Stand-in for the loading and showing that Google Mobile Ads' ads share (no ad network here).
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public abstract class Ad
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        bool loaded;

        public bool IsLoaded()
        {
            return loaded;
        }

        // The load answers on the next frame.
        protected void Load()
        {
            Action answer = null;
            answer = () =>
            {
                Engine.Frame -= answer;
                if (MobileAds.FailLoads)
                    OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
                else
                {
                    loaded = true;
                    OnAdLoaded?.Invoke(this, EventArgs.Empty);
                }
            };
            Engine.Frame += answer;
        }

        /// <summary>
        /// Show fires Watched and OnAdClosed before returning; the real SDK raises them later, when
        /// the user finishes and dismisses the ad.
        /// </summary>
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log(GetType().Name + " shown");
            Watched();
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void Watched()
        {
        }
    }
}
