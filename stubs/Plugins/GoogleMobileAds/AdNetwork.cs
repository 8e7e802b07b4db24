// Stand-in for the Google Mobile Ads plug-in: the absent ad network, answering loads at once.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class AdNetwork
    {
        /// <summary>How every load is answered; only tests change it.</summary>
        public static AdAnswer Answer = AdAnswer.Error;

        internal static void Load(string ad, object sender, EventHandler<EventArgs> loaded, EventHandler<AdFailedToLoadEventArgs> failed)
        {
            Debug.Log("[ads] " + ad + " load: " + Answer.ToString().ToLowerInvariant());
            if (Answer == AdAnswer.Error && failed != null)
            {
                failed(sender, new AdFailedToLoadEventArgs());
            }
            else if (Answer == AdAnswer.Fill && loaded != null)
            {
                loaded(sender, EventArgs.Empty);
            }
        }
    }
}
