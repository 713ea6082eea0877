namespace GoogleMobileAds.Api
{
    // Represents a set of possible user genders.
    public enum Gender
    {
        /// <summary>
        /// Values are explicit and Unknown is zero, so default(Gender) is Unknown.
        /// </summary>
        Unknown = 0,
        Male = 1,
        Female = 2,
    }
}
