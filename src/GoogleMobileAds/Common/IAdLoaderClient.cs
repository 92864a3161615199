using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Handlers attached to these events learn whether a request from LoadAd loaded or failed.
    /// </summary>
    public interface IAdLoaderClient
    {
        // Called when an ad has failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Called when a custom native ad has loaded.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Loads an ad using the specified request.
        void LoadAd(AdRequest request);
    }
}
