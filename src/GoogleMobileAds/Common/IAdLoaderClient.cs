using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// This interface defines the Ad Loader client informations.
    /// </summary>
    public interface IAdLoaderClient
    {
        /// <summary>
        /// Called when the Ads Loader recieves a Native Custom Template ad.
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Called when the Ads Loader fails to recieve an ad.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Starts the process of recieving an ad
        /// </summary>
        /// <param name="request">Holds the Ad Request informations.</param>
        void LoadAd(AdRequest request);
    }
}
