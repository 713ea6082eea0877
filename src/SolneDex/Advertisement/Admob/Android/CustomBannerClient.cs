using UnityEngine;
using UnityEngine.EventSystems;
using SoldevoUtil;

namespace SolneDex.Advertisement.Admob.Android {
    /// <summary>
    /// Wraps the Java AdmNative view from the ad library package. Calls are forwarded by method
    /// name, so names and argument order must match the Java side.
    /// </summary>
    internal class CustomBannerClient : ICustomBannerClient
    {
        private AndroidJavaObject nativeAdView;
        // Create a CustomBannerClient.
        public CustomBannerClient()
        {
            // Runs only on an Android player with the ad library present. The Java view is bound
            // to the current activity.
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            nativeAdView = new AndroidJavaObject(Utils.ADLIB_PKG_NAME + ".nativead.AdmNative",activity);
        }

        #region ICustomBannerClient implementation
        
        /// <summary>
        /// Creates the custom banner.
        /// </summary>
        /// <param name="adUnitId">Ad unit identifier.</param>
        public void CreateCustomBanner(string adUnitId,int nativeType,int color) {
            // Java create receives unit id, native type and color in this order.
            nativeAdView.Call ("create", adUnitId ,nativeType,color);
        }
        
        /// <summary>
        /// Determines whether this instance is loaded.
        /// </summary>
        /// <returns><c>true</c> if this instance is loaded; otherwise, <c>false</c>.</returns>
        public bool IsLoaded() {
            return nativeAdView.Call<bool> ("isLoaded");
        }
        
        /// <summary>
        /// Loads the ad.
        /// </summary>
        public void LoadAd() {
            nativeAdView.Call ("loadAd");
        }
        /// <summary>
        /// Show the specified w, h, x and y.
        /// </summary>
        /// <param name="w">The width.</param>
        /// <param name="h">The height.</param>
        /// <param name="x">The x coordinate.</param>
        /// <param name="y">The y coordinate.</param>
        public void ShowCustomBanner(int w,int h,int x,int y) {
            // The order is w, h, x, y, unlike Rect's x, y, w, h.
            nativeAdView.Call ("show", w, h, x, y);
        }
        
        /// <summary>
        /// Hides the custome banner.
        /// </summary>
        public void HideCustomBanner() {
            nativeAdView.Call ("hide");
        }
        
        /// <summary>
        /// Frees NativeAdView.
        /// </summary>
        public void DestroyNativeAdView() {
            nativeAdView.Call ("destroy");
        }

        
        #endregion
        
    }
}
