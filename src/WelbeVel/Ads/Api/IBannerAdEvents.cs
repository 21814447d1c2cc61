/*
 * Banner loaded and error events, each passing a single string.
 */
namespace WelbeVel.Ads.Api
{
	public interface IBannerAdEvents
    {
        event System.Action<string> OnBannerAdLoaded;
        event System.Action<string> OnBannerAdError;
    }
}
