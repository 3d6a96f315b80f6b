/*
 * Lists three gender values; Unknown is first and so takes the value zero.
 */
namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown,
        Male,
        Female
    }
}
