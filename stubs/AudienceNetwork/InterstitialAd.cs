// Stand-in for AudienceNetwork.InterstitialAd (Facebook Audience Network Unity SDK): a load succeeds through its
// handler's next Update (InterstitialAdDidLoad); a shown ad is logged and closed the same way (InterstitialAdDidClose).
using System;
using UnityEngine;

namespace AudienceNetwork
{
    public class InterstitialAd : IDisposable
    {
        private readonly string _placementId;
        private AdHandler _handler;

        public FBInterstitialAdBridgeCallback InterstitialAdDidLoad { get; set; }
        public FBInterstitialAdBridgeErrorCallback InterstitialAdDidFailWithError { get; set; }
        public FBInterstitialAdBridgeCallback InterstitialAdWillLogImpression { get; set; }
        public FBInterstitialAdBridgeCallback InterstitialAdDidClick { get; set; }
        public FBInterstitialAdBridgeCallback InterstitialAdDidClose { get; set; }

        public InterstitialAd(string placementId)
        {
            _placementId = placementId;
        }

        public void RegisterHandler(AdHandler handler)
        {
            _handler = handler;
        }

        public void LoadAd()
        {
            _handler.executeOnMainThread(() => InterstitialAdDidLoad?.Invoke());
        }

        public bool Show()
        {
            Debug.Log("AudienceNetwork: interstitial " + _placementId + " shown");
            _handler.executeOnMainThread(() => InterstitialAdDidClose?.Invoke());
            // This stub returns true even when no ad has loaded, whereas the SDK's Show returns
            // false in that case.
            return true;
        }

        public void Dispose()
        {
            // In this stub Dispose only logs, whereas the SDK's Dispose releases the native ad.
            Debug.Log("AudienceNetwork: interstitial " + _placementId + " disposed");
        }
    }
}
