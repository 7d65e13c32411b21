namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Corresponds to AdMob's defined gender values.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Not specified (lets AdMob decide).
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Specified as male.
        /// </summary>
        Male = 1,

        /// <summary>
        /// Specified as female.
        /// </summary>
        Female = 2
    }
}
