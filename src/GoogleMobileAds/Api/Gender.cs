namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Constants used to specify the gender of a user.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown comes first, so it is the default value of a Gender.
        /// </summary>
        Unknown,
        Male,
        Female
    }
}
