namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender enum for specifying it in AdRequest.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Default value.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Male users.
        /// </summary>
        Male = 1,

        /// <summary>
        /// Female users.
        /// </summary>
        Female = 2,
    }
}
