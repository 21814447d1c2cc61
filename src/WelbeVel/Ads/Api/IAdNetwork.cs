/*
 * Contract for one ad network that covers every ad kind, its events, initialization and an
 * identifier string.
 */
namespace WelbeVel.Ads.Api
{
	public interface IAdNetwork : IInterstitialAd, IRewardedVideoAd, IBannerAd, IAdNetworkInit, IInterstitialAdEvents, IRewardedVideoAdEvents, IBannerAdEvents
    {
        string Identifier { get; }
    }
}
