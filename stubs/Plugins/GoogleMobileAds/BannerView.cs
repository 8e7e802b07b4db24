// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api.BannerView).
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            Debug.Log("[ads] banner create " + adUnitId);
        }

        public void LoadAd(AdRequest request)
        {
            // Raises the load events before LoadAd returns; the real plug-in raises them later.
            AdNetwork.Load("banner", this, OnAdLoaded, OnAdFailedToLoad);
        }

        public void Show()
        {
            Debug.Log("[ads] banner show");
        }

        public void Hide()
        {
            Debug.Log("[ads] banner hide");
        }

        public void Destroy()
        {
            Debug.Log("[ads] banner destroy");
        }
    }
}
