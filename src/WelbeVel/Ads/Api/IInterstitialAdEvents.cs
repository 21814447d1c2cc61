/*
 * Events for interstitial availability, showing, hiding, show failure and fetch failure, each
 * passing a single string.
 */
namespace WelbeVel.Ads.Api
{
	public interface IInterstitialAdEvents
    {
        event System.Action<string> OnInterstitialAdAvailable;
        event System.Action<string> OnInterstitialAdShow;
        event System.Action<string> OnInterstitialAdHide;
        event System.Action<string> OnInterstitialAdShowFailed;
        event System.Action<string> OnInterstitialAdFetchFailed;
    }
}
