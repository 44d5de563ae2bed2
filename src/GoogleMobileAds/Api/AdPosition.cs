namespace GoogleMobileAds.Api
{
    // This enum is used by the BannerView class to specify where on the screen
    // the BannerAd should be positioned. 
    public enum AdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
}
