/*
 * Bridges a custom native banner to Android: the constructor builds the Java FbNative object with
 * Unity's current activity, and each method forwards one call to it by Java method name through
 * JNI.
 */
using UnityEngine;

namespace SolneDex.Advertisement.AudienceNetwork.Android
{
    class CustomBannerClient : ICustomBannerClient
    {
        AndroidJavaObject nativeAdView;

        public CustomBannerClient()
        {
            // Built once per client; CustomBannerView sends create right after this constructor
            // returns.
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            nativeAdView = new AndroidJavaObject(Utils.ADLIB_PKG_NAME+".banner.FbNative", activity);
        }

        public void CreateCustomBanner(string adUnitId, int nativeType, int color)
        {
            nativeAdView.Call("create", adUnitId, nativeType, color);
        }

        public bool IsLoaded()
        {
            return nativeAdView.Call<bool>("isLoaded");
        }

        public void LoadAd()
        {
            nativeAdView.Call("loadAd");
        }

        public void ShowCustomBanner(int w, int h, int x, int y)
        {
            nativeAdView.Call("show", w, h, x, y);
        }

        public void HideCustomBanner()
        {
            nativeAdView.Call("hide");
        }

        public void DestroyNativeAdView()
        {
            nativeAdView.Call("destroy");
        }
    }
}
