// Stand-in for GoogleMobileAds.Api.BannerView (Google Mobile Ads Unity plugin): a load succeeds on the next
// frame and raises OnAdLoaded; show, hide and destroy are logged with the unit id.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        private readonly string _adUnitId;

        public event EventHandler<EventArgs> OnAdLoaded;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            _adUnitId = adUnitId;
            Debug.Log("GoogleMobileAds: banner " + adUnitId + " " + adSize + " at " + position);
        }

        public void LoadAd(AdRequest request)
        {
            NextFrame.Post(() => OnAdLoaded?.Invoke(this, EventArgs.Empty));
        }

        public void Show()
        {
            Debug.Log("GoogleMobileAds: banner " + _adUnitId + " shown");
        }

        public void Hide()
        {
            Debug.Log("GoogleMobileAds: banner " + _adUnitId + " hidden");
        }

        public void Destroy()
        {
            Debug.Log("GoogleMobileAds: banner " + _adUnitId + " destroyed");
        }
    }
}
