namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents ad gender based targeting values.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is 0, the default for an unassigned Gender value.
        /// </summary>
        Unknown,
        Male,
        Female
    }
}
