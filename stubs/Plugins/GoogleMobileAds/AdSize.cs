// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api.AdSize).
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }
}
