/*
 * Thin IAdvertisement front that passes every show, hide and preload call, with the same
 * arguments, to the IAdHandler given to its constructor. The handler is also exposed through
 * AdHandler so other code can subscribe to its events, as AdHandlerDebugger does.
 */
#region Using

using System;

#endregion

namespace WelbeVel.Ads.Api
{

    public class WelbeVelAdvertisement : IAdvertisement
    {

        #region Constructor

        /// <summary>
        /// There is no null check: null is accepted here, and the first forwarded call then throws
        /// NullReferenceException.
        /// </summary>
        public WelbeVelAdvertisement(IAdHandler adHandler)
        {
            _adHandler = adHandler;
        }

        #endregion

        #region Properties

        public IAdHandler AdHandler
        {
            get
            {
                return _adHandler;
            }
        }

        #endregion

        #region IAdvertisement Implementation

        public void ShowInterstitialAd(Action onClosed, Action onFailed)
        {
            _adHandler.ShowInterstitialAd(onClosed, onFailed);
        }

        public void ShowInterstitialAd(string tag, Action onClosed, Action onFailed)
        {
            _adHandler.ShowInterstitialAd(tag, onClosed, onFailed);
        }

        /// <summary>
        /// Callback order, and whether onSucces fires, depend wholly on the handler. With
        /// NullAdHandler only onClosed and then onFailed run.
        /// </summary>
        public void ShowRewardedVideoAd(Action onSucces, Action onClosed, Action onFailed)
        {
            _adHandler.ShowRewardedVideoAd(onSucces, onClosed, onFailed);
        }

        public void ShowRewardedVideoAd(string tag, Action onSucces, Action onClosed, Action onFailed)
        {
            _adHandler.ShowRewardedVideoAd(tag, onSucces, onClosed, onFailed);
        }

        public void ShowBannerAd()
        {
            _adHandler.ShowBannerAd();
        }

        public void HideBannerAd()
        {
            _adHandler.HideBannerAd();
        }

        public void PreloadInterstitialAd()
        {
            _adHandler.PreloadInterstitialAd();
        }

        public void PreloadRewardedVideoAd()
        {
            _adHandler.PreloadRewardedVideoAd();
        }

        #endregion

        #region Private Fields

        private IAdHandler _adHandler;

        #endregion

    }

}
