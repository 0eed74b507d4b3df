namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Interface for MobileAds client.
    /// </summary>
    public interface IMobileAdsClient
    {
        /// <summary>
        /// Initializes the Google Mobile Ads SDK.
        /// </summary>
        /// <param name="appId">The app ID.</param>
        void Initialize(string appId);
    }
}
