/*
 * Contract for preloading, showing and checking interstitial ads. Each call has an untagged and a
 * tagged overload, and the contract adds interstitial events.
 */
namespace WelbeVel.Ads.Api
{
	public interface IInterstitialAd : IInterstitialAdEvents
    {
        void PreloadInterstitialAd();
        void PreloadInterstitialAd(string tag);
        void ShowInterstitialAd();
        void ShowInterstitialAd(string tag);
        bool IsInterstitialAdAvailable();
        bool IsInterstitialAdAvailable(string tag);
    }
}
