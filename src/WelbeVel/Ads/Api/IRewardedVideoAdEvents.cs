/*
 * Rewarded video events for availability, showing, hiding, show and fetch failures, and a
 * completed result, each passing a single string.
 */
namespace WelbeVel.Ads.Api
{
	public interface IRewardedVideoAdEvents
    {
        event System.Action<string> OnRewardedVideoAdAvailable;
        event System.Action<string> OnRewardedVideoAdShow;
        event System.Action<string> OnRewardedVideoAdHide;
        event System.Action<string> OnRewardedVideoAdShowFailed;
        event System.Action<string> OnRewardedVideoAdFetchFailed;
        /// <summary>
        /// Kept separate from OnRewardedVideoAdHide, so closing and completing arrive as different
        /// events.
        /// </summary>
        event System.Action<string> OnRewardedVideoAdResultComplete;
    }
}
