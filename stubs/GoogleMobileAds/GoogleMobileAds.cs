// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): a requested rewarded video loads on the next frame; shown, it plays to its end.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class Reward : EventArgs { }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }

    /// <summary>The one rewarded-video object of the app; it lives as long as the engine's world.</summary>
    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd instance;
        readonly Action pump;
        bool requested, loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        RewardBasedVideoAd()
        {
            pump = Pump;
            Engine.frameHooks.Add(pump);
        }

        public static RewardBasedVideoAd Instance
        {
            get
            {
                if (instance == null || !Engine.frameHooks.Contains(instance.pump)) instance = new RewardBasedVideoAd();
                return instance;
            }
        }

        public void LoadAd(AdRequest request, string adUnitId) => requested = true;

        public bool IsLoaded() => loaded;

        /// <summary>Plays the loaded video to its end: the reward, then the close.</summary>
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        void Pump()
        {
            if (!requested) return;
            requested = false;
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }
    }
}
