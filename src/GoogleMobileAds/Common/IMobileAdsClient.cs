namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Initialize takes the app ID. The volume and mute settings apply to the app and do not cover
    /// interstitial ads.
    /// </summary>
    public interface IMobileAdsClient
    {
        // Creates and initializes the Google Mobile Ads SDK environment.
        void Initialize(string appId);

        // Sets the application's volume level.
        // Note: Interstitial ad volume is set separately using the click callback.
        void SetApplicationVolume(float volume);

        // Sets whether the application is muted or not.
        // Note: Interstitial ad volume is set separately using the click callback.
        void SetApplicationMuted(bool muted);

        // Sets whether the app pauses when in the background. Only for iOS.
        void SetiOSAppPauseOnBackground(bool pause);
    }
}
