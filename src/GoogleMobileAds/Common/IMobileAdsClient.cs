using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// This interface defines the Mobile Ads SDK methods.
    /// </summary>
    public interface IMobileAdsClient
    {
        /// <summary>
        /// Initializes the Mobile Ads SDK.
        /// </summary>
        /// <param name="appId">The app identifier.</param>
        void Initialize(string appId);
    }
}
