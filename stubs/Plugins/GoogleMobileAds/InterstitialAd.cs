// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api.InterstitialAd): the player closes it at once.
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

        public InterstitialAd(string adUnitId)
        {
            Debug.Log("[ads] interstitial create " + adUnitId);
        }

        public void LoadAd(AdRequest request)
        {
            AdNetwork.Load("interstitial", this, OnAdLoaded, OnAdFailedToLoad);
        }

        public void Show()
        {
            Debug.Log("[ads] interstitial show");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            Debug.Log("[ads] interstitial destroy");
        }
    }
}
