namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Defines publisher provided user gender.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown gender.
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Male gender.
        /// </summary>
        Male = 1,
        /// <summary>
        /// Female gender.
        /// </summary>
        Female = 2
    }
}
