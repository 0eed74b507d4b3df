namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Different types of native advanced ads.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Custom native ad template type.
        /// </summary>
        CustomTemplate = 0,
    }
}
