namespace GoogleMobileAds.Common
{
    // Clients must implement this interface to receive events raised by the
    // Google Mobile Ads Unity plugin.
    internal interface IAdListener
    {
        // Called when an ad is received.
        void FireAdLoaded();

        // Called when an ad request failed.
        void FireAdFailedToLoad(string message);

        // Called when an ad opened an overlay that covers the screen.
        void FireAdOpened();

        // Called when the user is about to return to the application after clicking on an ad.
        void FireAdClosing();

        // Called when an ad closed an overlay that covered the screen.
        void FireAdClosed();

        // Called when an ad leaves the application (e.g., to go to the browser).
        void FireAdLeftApplication();
    }
}
