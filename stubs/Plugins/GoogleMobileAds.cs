// Stand-in for the Google Mobile Ads (AdMob) plug-in: ads load at once without a network, and showing them only changes the state kept here.
using System;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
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
        public string Type;
        public double Amount;
    }

    /// <summary>A banner: shown once loaded, then shown and hidden on request.</summary>
    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public bool IsShown;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        public void LoadAd(AdRequest request)
        {
            IsShown = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public void Show() => IsShown = true;
        public void Hide() => IsShown = false;
    }

    /// <summary>A full-screen ad, used up by Show.</summary>
    public class InterstitialAd
    {
        /// <summary>Interstitials shown in all, for tests (the game replaces its instance after each show).</summary>
        public static int ShowCount;
        bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            ShowCount++;
        }
    }

    /// <summary>The shared rewarded video: Show rewards at once (watched to the end) and uses it up.</summary>
    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        bool loaded;
        public event EventHandler<Reward> OnAdRewarded;

        RewardBasedVideoAd() { }

        public void LoadAd(AdRequest request, string adUnitId) => loaded = true;

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
        }
    }
}
