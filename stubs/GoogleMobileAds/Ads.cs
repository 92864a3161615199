// Stand-in for the Google Mobile Ads SDK (an ad service, not rebuilt here): only the types that
// src/GoogleMobileAds lacks. No ad network is reachable, so nothing loads, shows or rewards unless
// a test's own call sets AdNetwork.fills.
using System;

namespace GoogleMobileAds.Api
{
    // The one switch, off by default: set only by a test's own call.
    public static class AdNetwork
    {
        public static bool fills;
        public static int interstitialsShown;
        internal static int epoch;

        // Off again, nothing shown, and every ad loaded so far is gone.
        public static void Reset()
        {
            fills = false;
            interstitialsShown = 0;
            epoch++;
            RewardBasedVideoAd.Instance = new RewardBasedVideoAd();
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    public class RewardBasedVideoAd
    {
        bool loaded;

        public static RewardBasedVideoAd Instance { get; internal set; } = new RewardBasedVideoAd();

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            if (AdNetwork.fills)
            {
                loaded = true;
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool IsLoaded() => loaded;

        // A watched video rewards, then closes.
        public void Show()
        {
            if (loaded)
            {
                loaded = false;
                OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public class InterstitialAd
    {
        int loadedIn = -1;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            if (AdNetwork.fills)
            {
                loadedIn = AdNetwork.epoch;
            }
        }

        public bool IsLoaded() => loadedIn == AdNetwork.epoch;

        public void Show()
        {
            if (IsLoaded())
            {
                loadedIn = -1;
                AdNetwork.interstitialsShown++;
            }
        }
    }
}
