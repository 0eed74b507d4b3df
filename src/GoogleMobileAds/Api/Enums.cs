namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Position of the ad.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Top of the screen.
        /// </summary>
        Top,

        /// <summary>
        /// Bottom of the screen.
        /// </summary>
        Bottom,

        /// <summary>
        /// Upper left corner of the screen.
        /// </summary>
        TopLeft,

        /// <summary> 
        /// Upper right corner of the screen. 
        /// </summary>
        TopRight,
        /// <summary>
        /// Bottom left corner of the screen.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// Bottom right corner of the screen.
        /// </summary>
        BottomRight,

        /// <summary>
        /// The center of the screen.
        /// </summary>
        Center,
    }

    /// <summary>
    /// Gender for specifying user's gender.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// The gender is unknown.
        /// </summary>
        Unknown,

        /// <summary>
        /// The gender is male.
        /// </summary>
        Male,

        /// <summary>
        /// The gender is female.
        /// </summary>
        Female
    }
}
