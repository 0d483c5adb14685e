// Stand-in for the Google Mobile Ads plugin: there is no ad network, so an ad is loaded as soon
// as it is asked for, and what the game shows is written to the log ("banner shown", "banner
// hidden", "banner destroyed", "interstitial shown").
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    /// <summary>There is no ad network to read the targeting, so the builder keeps none of it.</summary>
    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";

        public class Builder
        {
            public Builder AddTestDevice(string deviceId) => this;

            public Builder AddKeyword(string keyword) => this;

            public Builder SetGender(Gender gender) => this;

            public Builder SetBirthday(DateTime birthday) => this;

            public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment) => this;

            public Builder AddExtra(string key, string value) => this;

            public AdRequest Build() => new AdRequest();
        }
    }

    public class BannerView
    {
        public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

        bool loaded;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            AdLoaded?.Invoke(this, EventArgs.Empty);
            Show();
        }

        public void Show()
        {
            if (loaded) Debug.Log("banner shown");
        }

        public void Hide()
        {
            Debug.Log("banner hidden");
        }

        public void Destroy()
        {
            loaded = false;
            Debug.Log("banner destroyed");
        }
    }

    public class InterstitialAd
    {
        public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

        bool loaded;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            AdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (loaded) Debug.Log("interstitial shown");
        }

        public void Destroy()
        {
            loaded = false;
        }
    }
}
