/*
 * Contract for preloading, showing and checking rewarded video ads in untagged and tagged forms,
 * plus rewarded video events.
 */
namespace WelbeVel.Ads.Api
{
	public interface IRewardedVideoAd : IRewardedVideoAdEvents
    {
        void PreloadRewardedVideoAd();
        void PreloadRewardedVideoAd(string tag);
        void ShowRewardedVideoAds();
        void ShowRewardedVideoAds(string tag);
        bool IsRewardedVideoAvailable();
        bool IsRewardedVideoAvailable(string tag);
    }
}
