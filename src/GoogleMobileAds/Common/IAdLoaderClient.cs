/*
 * Contract for a client that loads an ad request and reports the outcome only through its loaded
 * and failed events.
 */
using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    public interface IAdLoaderClient
    {
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        void LoadAd(AdRequest request);
    }
}
