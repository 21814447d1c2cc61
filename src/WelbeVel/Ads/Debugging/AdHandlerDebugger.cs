/*
 * Logs ad events for debugging. At Start it takes the current advertisement's handler and attaches
 * a Debug.Log lambda to each banner, interstitial and rewarded-video event, putting the event name
 * before the message. The lambdas use no instance members and are never removed. Logging therefore
 * continues after this component is destroyed, and each extra debugger adds another copy of every
 * log line.
 */
#region Using

using UnityEngine;
using WelbeVel.Ads.Api;

#endregion

namespace WelbeVel.Ads.Debugging
{

	public class AdHandlerDebugger : MonoBehaviour
	{

        #region Monobehaviour Methods

		/// <summary>
		/// Needs WelbeVelManager.Advertisement to be set before this Start runs.
		/// </summary>
		private void Start()
		{
			var advertisement = WelbeVelManager.Advertisement;
			var adHandler = advertisement.AdHandler;

			// All three groups attach to the one handler read above. If the advertisement is
			// replaced later, these subscriptions stay on the old handler.
			SubscribeBannerEvents(adHandler);

			SubscribeInterstitialEvents(adHandler);

			SubscribeRewardedVideoEvents(adHandler);
		}

        #endregion

		#region Private Methods

		private void SubscribeBannerEvents(IAdHandler adHandler)
		{
			adHandler.OnBannerAdError += (mssg) => 
            { 
                Debug.Log("OnBannerAdError " + mssg);
			};

			adHandler.OnBannerAdLoaded += (mssg) => 
                { 
                    Debug.Log("OnBannerAdLoaded " + mssg);
			};
		}

        private void SubscribeInterstitialEvents(IAdHandler adHandler)
        {
			adHandler.OnInterstitialAdAvailable += (mssg) =>
            { 
                Debug.Log("OnInterstitialAdAvailable " + mssg);
	        };

			adHandler.OnInterstitialAdFetchFailed += (mssg) =>
            { 
                Debug.Log("OnInterstitialAdFetchFailed " + mssg);
	        };

			adHandler.OnInterstitialAdHide += (mssg) =>
            { 
                Debug.Log("OnInterstitialAdHide " + mssg);
			};

			adHandler.OnInterstitialAdShow += (mssg) =>
            { 
                Debug.Log("OnInterstitialAdShow " + mssg);
			};

			adHandler.OnInterstitialAdShowFailed += (mssg) =>
            { 
                Debug.Log("OnInterstitialAdShowFailed " + mssg);
			};
        }

        /// <summary>
        /// Covers all six rewarded-video events, including ResultComplete, which has no
        /// interstitial counterpart.
        /// </summary>
        private void SubscribeRewardedVideoEvents(IAdHandler adHandler)
        {
			adHandler.OnRewardedVideoAdAvailable += (mssg) =>
            { 
                Debug.Log("OnRewardedVideoAdAvailable " + mssg);
	        };

			adHandler.OnRewardedVideoAdFetchFailed += (mssg) =>
            { 
                Debug.Log("OnRewardedVideoAdFetchFailed " + mssg);
	        };

			adHandler.OnRewardedVideoAdHide += (mssg) =>
            { 
                Debug.Log("OnRewardedVideoAdHide " + mssg);
			};

			adHandler.OnRewardedVideoAdResultComplete += (mssg) =>
            { 
                Debug.Log("OnRewardedVideoAdResultComplete " + mssg);
			};

			adHandler.OnRewardedVideoAdShow += (mssg) =>
            { 
                Debug.Log("OnRewardedVideoAdShow " + mssg);
			};

			adHandler.OnRewardedVideoAdShowFailed += (mssg) =>
            { 
                Debug.Log("OnRewardedVideoAdShowFailed " + mssg);
			};
        }

		#endregion
		
	}
	
}
