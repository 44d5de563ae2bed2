namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    // This is a wrapper interface that enables C# code to talk to a platform
    // specific implementation of Google Mobile Ads.
    // All method calls return immediately and are handled asynchronously.
    // Clients must provide an implementation of the IAdListener interface to
    // receive events raised by the wrapper.
    internal interface IGoogleMobileAdsInterstitialClient
    {
        // The CreateInterstitialAd method is responsible for synchronously creating the native
        // SDK's ad object and binding it to the wrapper.
        void CreateInterstitialAd(string adUnitId);

        void LoadAd(AdRequest request);

        bool IsLoaded();

        void ShowInterstitial();

        // The DestroyInterstitial method is responsible for removing the interstitial instance.
        void DestroyInterstitial();
    }
}
