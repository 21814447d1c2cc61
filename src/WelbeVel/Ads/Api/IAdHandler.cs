/*
 * Contract for an ad handler that combines banner, interstitial and rewarded video events with
 * show, hide and preload calls.
 */
namespace WelbeVel.Ads.Api
{
	public interface IAdHandler : IBannerAdEvents, IInterstitialAdEvents, IRewardedVideoAdEvents
    {
        /// <summary>
        /// String that identifies this handler.
        /// </summary>
        string Identifier { get; }

        /// <summary>
        /// Show calls report their outcome only through the passed callbacks, not a return value.
        /// Each tag overload also takes a string tag.
        /// </summary>
        void ShowInterstitialAd(System.Action onClosed, System.Action onFailed);
        void ShowInterstitialAd(string tag, System.Action onClosed, System.Action onFailed);
        void ShowRewardedVideoAd(System.Action onSucces, System.Action onClosed, System.Action onFailed);
        void ShowRewardedVideoAd(string tag, System.Action onSucces, System.Action onClosed, System.Action onFailed);

        void ShowBannerAd();
        void HideBannerAd();

        void PreloadInterstitialAd();
        void PreloadRewardedVideoAd();
    }
}
