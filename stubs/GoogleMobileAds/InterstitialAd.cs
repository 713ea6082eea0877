// Stand-in for GoogleMobileAds.Api.InterstitialAd (Google Mobile Ads Unity plugin): a load succeeds on the next
// frame and raises OnAdLoaded; a shown ad is logged and closed on the next frame (OnAdClosed); destroy is logged.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        private readonly string _adUnitId;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId)
        {
            _adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            NextFrame.Post(() => OnAdLoaded?.Invoke(this, EventArgs.Empty));
        }

        public void Show()
        {
            Debug.Log("GoogleMobileAds: interstitial " + _adUnitId + " shown");
            NextFrame.Post(() => OnAdClosed?.Invoke(this, EventArgs.Empty));
        }

        public void Destroy()
        {
            Debug.Log("GoogleMobileAds: interstitial " + _adUnitId + " destroyed");
        }
    }
}
