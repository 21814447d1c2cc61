/*
 * Contract for showing, hiding, destroying and checking banners, plus banner events.
 */
namespace WelbeVel.Ads.Api
{
	public interface IBannerAd : IBannerAdEvents
    {
        void ShowBannerAd();
        void HideBannerAd();
        void DestroyBannerAd();
        bool IsBannerAdAvailable();
    }
}
