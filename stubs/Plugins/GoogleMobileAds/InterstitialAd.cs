// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api.InterstitialAd): the player closes it at once; single use, so it loads no more once shown.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        private bool _shown;

        public InterstitialAd(string adUnitId)
        {
            Debug.Log("[ads] interstitial create " + adUnitId);
        }

        public void LoadAd(AdRequest request)
        {
            if (_shown)
            {
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs());
                return;
            }
            AdNetwork.Load("interstitial", this, OnAdLoaded, OnAdFailedToLoad);
        }

        /// <summary>
        /// Opens and closes even when no load has filled, whereas the real plug-in shows nothing
        /// until an ad is loaded.
        /// </summary>
        public void Show()
        {
            Debug.Log("[ads] interstitial show");
            _shown = true;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            Debug.Log("[ads] interstitial destroy");
        }
    }
}
