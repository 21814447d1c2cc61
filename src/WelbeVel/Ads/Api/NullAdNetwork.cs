/*
 * Ad network that never has an ad. Every availability check returns false, banner calls and Init
 * do nothing, and each preload or show request raises the matching failure event with the text
 * "NullAdNetwork". Untagged overloads forward string.Empty, and the tag itself is ignored. Of its
 * events, only the interstitial and rewarded fetch-failed and show-failed ones are ever raised.
 */
#region Using

using System;

#endregion

namespace WelbeVel.Ads.Api
{

    public class NullAdNetwork : IAdNetwork, IInterstitialAd, IRewardedVideoAd, IBannerAd, IAdNetworkInit
    {

        #region IAdNetwork implementation

		public string Identifier{
			get{ return "Null"; }
		}

		/// <summary>
		/// Accepts any parameters and ignores them, so AdNetworkFactory's Init step passes through
		/// this type without effect.
		/// </summary>
		public void Init (params object[] parameters)
		{
		}

		#endregion

        #region IBannerAd implementation

		public event Action<string> OnBannerAdError;
		public event Action<string> OnBannerAdLoaded;

		public void DestroyBannerAd ()
		{
		}

		public void HideBannerAd ()
		{
		}

		public bool IsBannerAdAvailable ()
		{
			return false;
		}

		public void ShowBannerAd ()
		{
		}

		#endregion

		#region IInterstitialAd implementation

		public event Action<string> OnInterstitialAdAvailable;
		public event Action<string> OnInterstitialAdFetchFailed;
		public event Action<string> OnInterstitialAdHide;
		public event Action<string> OnInterstitialAdShow;
		public event Action<string> OnInterstitialAdShowFailed;

		public bool IsInterstitialAdAvailable ()
		{
			return false;
		}

		public bool IsInterstitialAdAvailable (string tag)
		{
			return false;
		}

		public void PreloadInterstitialAd ()
		{
			PreloadInterstitialAd (string.Empty);
		}

		public void PreloadInterstitialAd (string tag)
		{
			// The null check skips raising when nobody has subscribed.
			if (OnInterstitialAdFetchFailed != null)
				OnInterstitialAdFetchFailed ("NullAdNetwork");
		}

		public void ShowInterstitialAd ()
		{
			ShowInterstitialAd (string.Empty);
		}

		public void ShowInterstitialAd (string tag)
		{
			if (OnInterstitialAdShowFailed != null)
				OnInterstitialAdShowFailed ("NullAdNetwork");
		}

		#endregion

		#region IRewardedVideoAd implementation

		public event Action<string> OnRewardedVideoAdAvailable;
		public event Action<string> OnRewardedVideoAdFetchFailed;
		public event Action<string> OnRewardedVideoAdHide;
		public event Action<string> OnRewardedVideoAdResultComplete;
		public event Action<string> OnRewardedVideoAdShow;
		public event Action<string> OnRewardedVideoAdShowFailed;

		public bool IsRewardedVideoAvailable ()
		{
			return false;
		}

		public bool IsRewardedVideoAvailable (string tag)
		{
			return false;
		}

		public void PreloadRewardedVideoAd ()
		{
			PreloadRewardedVideoAd (string.Empty);
		}

		public void PreloadRewardedVideoAd (string tag)
		{
			if (OnRewardedVideoAdFetchFailed != null)
				OnRewardedVideoAdFetchFailed ("NullAdNetwork");
		}

		public void ShowRewardedVideoAds ()
		{
			ShowRewardedVideoAds (string.Empty);
		}

		/// <summary>
		/// Show-failed is raised synchronously, before this call returns.
		/// </summary>
		public void ShowRewardedVideoAds (string tag)
		{
			if (OnRewardedVideoAdShowFailed != null)
				OnRewardedVideoAdShowFailed ("NullAdNetwork");
		}

		#endregion

    }

}
