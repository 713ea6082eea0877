// Stand-in for AudienceNetwork.AdView (Facebook Audience Network Unity SDK): a banner whose load succeeds through
// its handler's next Update (AdViewDidLoad); show and hide are logged with the placement id.
using System;
using UnityEngine;

namespace AudienceNetwork
{
    public class AdView : IDisposable
    {
        private readonly string _placementId;
        private AdHandler _handler;

        public FBAdViewBridgeCallback AdViewDidLoad { get; set; }
        public FBAdViewBridgeErrorCallback AdViewDidFailWithError { get; set; }
        public FBAdViewBridgeCallback AdViewWillLogImpression { get; set; }
        public FBAdViewBridgeCallback AdViewDidClick { get; set; }

        public AdView(string placementId, AdSize size)
        {
            _placementId = placementId;
        }

        public void RegisterHandler(AdHandler handler)
        {
            _handler = handler;
        }

        public void LoadAd()
        {
            _handler.executeOnMainThread(() => AdViewDidLoad?.Invoke());
        }

        public bool Show(bool foo)
        {
            Debug.Log("AudienceNetwork: banner " + _placementId + " shown");
            return true;
        }

        public void Hide()
        {
            Debug.Log("AudienceNetwork: banner " + _placementId + " hidden");
        }

        public void Dispose()
        {
            Debug.Log("AudienceNetwork: banner " + _placementId + " disposed");
        }
    }
}
