namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents a gender value.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is 0, so an uninitialized value reads as Unknown.
        /// </summary>
        Unknown = 0,
        Male,
        Female
    }
}
