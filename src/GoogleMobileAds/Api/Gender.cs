namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Options for the targeting of gender-based ads.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// First member, so default(Gender) is Unknown.
        /// </summary>
        Unknown,

        Male,

        Female
    }
}
