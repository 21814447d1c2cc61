/*
 * Contract for the app-facing ads entry point. It offers the same show, hide and preload calls as
 * IAdHandler and exposes its handler.
 */
namespace WelbeVel.Ads.Api
{
	public interface IAdvertisement
    {
        /// <summary>
        /// Exposes the underlying handler, whose ad events this contract does not declare itself.
        /// </summary>
        IAdHandler AdHandler { get; }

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
