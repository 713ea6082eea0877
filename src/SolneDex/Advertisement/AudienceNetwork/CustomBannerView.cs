/*
 * Wraps an ICustomBannerClient behind a small API: the constructor builds the client and
 * immediately creates the banner with the given unit id, native type and color. Every later call
 * is passed on only when a client exists, and IsLoaded reports false without one.
 */
using UnityEngine;

namespace SolneDex.Advertisement.AudienceNetwork
{
    public class CustomBannerView
    {
        ICustomBannerClient client;

        public CustomBannerView(string adUnitId, int nativeType, int color)
        {
            client = BuildNativeAdClient();
            if (client != null)
            {
                client.CreateCustomBanner(adUnitId, nativeType, color);
            }
        }

        public void LoadAd()
        {
            if (client != null)
            {
                client.LoadAd();
            }
        }

        public bool IsLoaded()
        {
            return client != null && client.IsLoaded();
        }

        public void Hide()
        {
            if (client != null)
            {
                client.HideCustomBanner();
            }
        }

        public void Show(int w, int h, int x, int y)
        {
            if (client != null)
            {
                client.ShowCustomBanner(w, h, x, y);
            }
        }

        public void Destroy()
        {
            if (client != null)
            {
                client.DestroyNativeAdView();
            }
        }

        /// <summary>
        /// Builds the Android client whatever platform is running.
        /// </summary>
        private ICustomBannerClient BuildNativeAdClient()
        {
            return new SolneDex.Advertisement.AudienceNetwork.Android.CustomBannerClient();
        }
    }
}
