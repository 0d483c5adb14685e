using UnityEngine;
using System;
using GoogleMobileAds.Api;

public class AdMobScript : MonoBehaviour
{
    private BannerView bannerView;
    private InterstitialAd interstitial;

    void Start()
    {
        this.RequestBanner();
        this.RequestInterstitial();	
    }

    // The native banner and interstitial outlive this script, so they are released with it.
    void OnDestroy()
    {
        this.bannerView.Destroy();
        this.interstitial.Destroy();
    }
    private void RequestBanner()
    {
#if UNITY_EDITOR
        string adUnitId = "unused";
#elif UNITY_ANDROID
        string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
#elif UNITY_IPHONE
        string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
#else
        string adUnitId = "unexpected_platform";
#endif
        // Create a smart banner at the bottom of the screen.
        this.bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
        // Called when an ad request has successfully loaded.
        this.bannerView.AdLoaded += this.HandleAdLoaded;
        // Called when an ad request failed to load.
        this.bannerView.AdFailedToLoad += this.HandleAdFailedToLoad;
        // Called when an ad is clicked.
        this.bannerView.AdOpened += this.HandleAdOpened;
        this.bannerView.AdClosing += this.HandleAdClosing;
        // Called when the user returned from the app after an ad click.
        this.bannerView.AdClosed += this.HandleAdClosed;
        // Called when the ad click caused the user to leave the application.
        this.bannerView.AdLeftApplication += this.HandleAdLeftApplication;
        this.bannerView.LoadAd(this.createAdRequest());
    }

    private void RequestInterstitial()
    {
#if UNITY_EDITOR
        string adUnitId = "unused";
#elif UNITY_ANDROID
        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
#elif UNITY_IPHONE
        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
#else
        string adUnitId = "unexpected_platform";
#endif
        // Initialize an InterstitialAd.
        this.interstitial = new InterstitialAd(adUnitId);
        // Called when an ad request has successfully loaded.
        this.interstitial.AdLoaded += this.HandleInterstitialLoaded;
        // Called when an ad request failed to load.
        this.interstitial.AdFailedToLoad += this.HandleInterstitialFailedToLoad;
        // Called when an ad is clicked.
        this.interstitial.AdOpened += this.HandleInterstitialOpened;
        this.interstitial.AdClosing += this.HandleInterstitialClosing;
        // Called when the interstitial ad is closed.
        this.interstitial.AdClosed += this.HandleInterstitialClosed;
        // Called when the ad click caused the user to leave the application.
        this.interstitial.AdLeftApplication += this.HandleInterstitialLeftApplication;
        // Load an interstitial ad.
        this.interstitial.LoadAd(this.createAdRequest());
    }

    // Returns an ad request with custom ad targeting.
    private AdRequest createAdRequest()
    {
        return new AdRequest.Builder()
            .AddTestDevice(AdRequest.TestDeviceSimulator)
            .AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
            .AddKeyword("game")
            .SetGender(Gender.Male)
            .SetBirthday(new DateTime(1995, 1, 1))
            .TagForChildDirectedTreatment(true)
            .AddExtra("color_bg", "9B30FF")
            .Build();
    }

    public void ShowInterstitial()
    {
        if (this.interstitial.IsLoaded())
        {
            this.interstitial.Show();
        }
        else
        {
            MonoBehaviour.print("Interstitial is not ready yet.");
        }
    }

    public void ShowBanner()
    {
        this.bannerView.Show();
    }

    public void HideBanner()
    {
        this.bannerView.Hide();
    }

    #region Banner callback handlers
    // Called when an ad request has successfully loaded.
    public void HandleAdLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLoaded event received.");
    }

    // Called when an ad request failed to load.
    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print("HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    // Called when an ad is clicked.
    public void HandleAdOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdOpened event received");
    }

    private void HandleAdClosing(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdClosing event received");
    }

    // Called when the user returned from the app after an ad click.
    public void HandleAdClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdClosed event received");
    }

    // Called when the ad click caused the user to leave the application.
    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLeftApplication event received");
    }
    #endregion

    #region Interstitial callback handlers
    // Called when an ad request has successfully loaded.
    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLoaded event received.");
    }

    // Called when an ad request failed to load.
    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }

    // Called when an ad is clicked.
    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialOpened event received");
    }

    private void HandleInterstitialClosing(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialClosing event received");
    }

    // Called when the user returned from the app after an ad click.
    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialClosed event received");
        // An interstitial is shown once, so a new one is loaded for the next call.
        this.interstitial.Destroy();
        this.RequestInterstitial();
    }

    // Called when the ad click caused the user to leave the application.
    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLeftApplication event received");
    }
    #endregion
}
