namespace GoogleMobileAds.Api
{
    // Represents the position where an ad will be displayed.
    public enum AdPosition
    {
        /// <summary>
        /// CreateBannerView in IBannerClient takes one of these to place the banner.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
}
