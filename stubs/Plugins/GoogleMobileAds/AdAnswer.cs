// Stand-in for the Google Mobile Ads plug-in: how the absent ad network answers a load.
namespace GoogleMobileAds.Api
{
    public enum AdAnswer
    {
        Error,
        Fill,
        None
    }
}
