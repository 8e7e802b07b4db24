// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api.AdFailedToLoadEventArgs).
using System;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
    }
}
