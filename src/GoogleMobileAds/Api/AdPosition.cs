using UnityEngine;


namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the ad positions that are supported by the BannerView.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Represents top center screen positioning.
        /// </summary>
        Top,
        
        /// <summary>
        /// Represents bottom center screen positioning.
        /// </summary>
        Bottom,
        
        /// <summary>
        /// Represents top left screen positioning.
        /// </summary>
        TopLeft,
        
        /// <summary>
        /// Represents top right screen positioning.
        /// </summary>
        TopRight,
        
        /// <summary>
        /// Represents bottom left screen positioning.
        /// </summary>
        BottomLeft,
        
        /// <summary>
        /// Represents bottom right screen positioning.
        /// </summary>
        BottomRight
    }
}
