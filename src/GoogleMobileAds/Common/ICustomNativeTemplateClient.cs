using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// This interface defines the Native Custom Template ad methods.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Returns the Native Custom Template ad unit ID string.
        /// </summary>
        string GetTemplateId();

        /// <summary>
        /// Fetches the Image from the given key. The returned byte array can be used to construct a **Texture2D(Unity class)**,
        ///  providing the **image dimensions (width and height)**, the **pixel format (RGB24)** and returning false to get"
        /// the Texture2D's **mask(transaparency)** data from another **texture(with RGBA32 pixel format)** using the utility
        ///  function **LoadImageIntoTexture(byte[] data, Texture2D tex)**.
        /// </summary>
        /// <param name="key">The key value used to fetch the related Image (UTF-8 encoded byte array string).</param>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Returns the available key(s) of the Images.
        /// </summary>
        System.Collections.Generic.List<string> GetAvailableAssetNames();

        /// <summary>
        /// Gets the string value of the asset, using the provided key. 
        /// </summary>
        /// <param name="key">The key string name.</param>
        string GetText(string key);

        /// <summary>
        /// Performs a click on a given asset.
        /// </summary>
        /// <param name="assetName">The asset string name to perform the click.</param>
        void PerformClick(string assetName);

        /// <summary>
        /// Records an impression.
        /// </summary>
        void RecordImpression();
    }
}
