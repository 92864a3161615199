namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the location in a view where an ad is placed.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Underlying values follow declaration order, so reordering members changes them.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center,
    }
}
