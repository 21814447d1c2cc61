namespace GoogleMobileAds.Common
{
    /// <summary>
    /// App-wide ad settings. Volume and mute apply to all ads at once, not to a single ad.
    /// </summary>
    public interface IMobileAdsClient
    {
        void Initialize(string appId);

        /// <summary>
        /// Sets the global volume for all ads.
        /// </summary>
        void SetApplicationVolume(float volume);

        /// <summary>
        /// Sets whether all ads should be muted.
        /// </summary>
        void SetApplicationMuted(bool muted);

        /// <summary>
        /// Sets whether to pause the application when an ad is presenting.
        /// </summary>
        void SetiOSAppPauseOnBackground(bool pause);
    }
}
