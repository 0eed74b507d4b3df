namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;

    /// <summary>
    /// Interface for CustomNativeTemplate client.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Gets the ad template ID.
        /// </summary>
        string GetTemplateId();

        /// <summary>
        /// Gets the byte[] for an image asset.
        /// </summary>
        /// <param name="key">The asset key.</param>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Gets the list of available asset names.
        /// </summary>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// Gets a string asset.
        /// </summary>
        /// <param name="key">The asset key.</param>
        string GetText(string key);

        /// <summary>
        /// Performs a click on an asset.
        /// </summary>
        /// <param name="assetName">The asset key.</param>
        void PerformClick(string assetName);

        /// <summary>
        /// Records an impression for the custom native template ad.
        /// </summary>
        void RecordImpression();
    }
}
