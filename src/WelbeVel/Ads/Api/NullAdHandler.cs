/*
 * IAdHandler that shows nothing: banner and preload calls are empty, and every show call reports
 * an outcome at once. Interstitial and rewarded shows both invoke onClosed and then onFailed when
 * they are non-null, and the rewarded success callback is never invoked. The untagged overloads
 * pass string.Empty as the tag, and this class raises none of its declared events.
 */
#region Using

using System;

#endregion

namespace WelbeVel.Ads.Api
{

    public class NullAdHandler : IAdHandler
    {
        #region IAdHandler implementation

        public string Identifier{
			get{ return "Null"; }
		}

        public void ShowInterstitialAd(Action onClosed, Action onFailed)
        {
            ShowInterstitialAd(string.Empty, onClosed, onFailed);
        }

        /// <summary>
        /// The tag is ignored and both callbacks run, closed first, so callers must cope with
        /// receiving both.
        /// </summary>
        public void ShowInterstitialAd(string tag, Action onClosed, Action onFailed)
        {
            if (onClosed != null)
                onClosed();

            if (onFailed != null)
                onFailed();
        }

        public void ShowRewardedVideoAd(Action onSucces, Action onClosed, Action onFailed)
        {
            ShowRewardedVideoAd(string.Empty, onSucces, onClosed, onFailed);
        }

        /// <summary>
        /// The tag is ignored, and onSucces is never called, so no reward is granted.
        /// </summary>
        public void ShowRewardedVideoAd(string tag, Action onSucces, Action onClosed, Action onFailed)
        {
            if (onClosed != null)
                onClosed();

            if (onFailed != null)
                onFailed();
        }

        public void ShowBannerAd()
        {
        }

        public void HideBannerAd()
        {
        }

        public void PreloadInterstitialAd() {}
		public void PreloadRewardedVideoAd() {}

        #endregion

        #region IBannerAdEvents

		public event Action<string> OnBannerAdLoaded;
		public event Action<string> OnBannerAdError;

        #endregion

        #region IInterstitialAdEvents

		public event Action<string> OnInterstitialAdAvailable;
		public event Action<string> OnInterstitialAdShow;
		public event Action<string> OnInterstitialAdHide;
		public event Action<string> OnInterstitialAdShowFailed;
		public event Action<string> OnInterstitialAdFetchFailed;

        #endregion

        #region RewardedVideo

		public event Action<string> OnRewardedVideoAdAvailable;
		public event Action<string> OnRewardedVideoAdShow;
		public event Action<string> OnRewardedVideoAdHide;
		public event Action<string> OnRewardedVideoAdShowFailed;
		public event Action<string> OnRewardedVideoAdFetchFailed;
		public event Action<string> OnRewardedVideoAdResultComplete;

        #endregion
    
    }

}
