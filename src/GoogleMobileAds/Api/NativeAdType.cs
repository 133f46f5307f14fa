namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Defines native ad types.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Template ads provide ad asset objects directly to the application instead of rendering them
        /// into a standard format.
        /// </summary>
        CustomTemplate
    }
}
