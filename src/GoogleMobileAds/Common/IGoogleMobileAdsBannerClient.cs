namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    // This is a wrapper interface that enables C# code to talk to a platform
    // specific implementation of Google Mobile Ads.
    // All method calls return immediately and are handled asynchronously.
    // Clients must provide an implementation of the IAdListener interface to
    // receive events raised by the wrapper.
    internal interface IGoogleMobileAdsBannerClient
    {
        // The CreateBannerView method is responsible for synchronously creating the 
        // the underlying SDK banner object and register the wrapper on it.
        void CreateBannerView(string adUnitId,
            AdSize adSize,
            AdPosition position);

        // The LoadAd calls the loadAd() message in the underlying Android banner instance.
        void LoadAd(AdRequest request);

        // The ShowBannerView method allows the caller to set the visibility property of the
        // banner and sets it to visible on the underlying Android banner instance.
        void ShowBannerView();

        // The HideBannerView method allows the caller to set the visibility property of the
        // banner and hides it on the underlying Android banner instance.

        void HideBannerView();
        // The DestroyBannerView method is responsible for removing the banner instance and
        // removing all unmanaged resources linked to it.
        void DestroyBannerView();
    }
}
