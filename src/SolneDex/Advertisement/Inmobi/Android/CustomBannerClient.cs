using System;
using UnityEngine;
using SoldevoUtil;

namespace SolneDex.Advertisement.Inmobi.Android {
    /// <summary>
    /// CustomBannerClient
    /// </summary>
    internal class CustomBannerClient : ICustomBannerClient
    {
        //本地广告
        private AndroidJavaObject nativeAdView;
        //创建
        public CustomBannerClient(){
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            // Bound to the current activity. The InmobNative class must exist in the ad library
            // package.
            nativeAdView = new AndroidJavaObject(Utils.ADLIB_PKG_NAME + ".nativead.InmobNative",activity);
        }

        /// <summary>
        /// 创建原生广告
        /// </summary>
        /// <param name="adUnitId">Ad unit identifier.</param>
        public void CreateCustomBanner(string adUnitId, int nativeType,int color) {
            // A non-numeric id only logs a warning. Creation still goes ahead, and the id is sent
            // as the original string.
            long intId = 0;
            try{
                intId = long.Parse(adUnitId);
            }catch(Exception ex){
                Debug.LogWarning ("create android custom banner parser long fail! msg ="+ex.Message);
            }
            string[] idAry = new string[2];
            // Same [account id, unit id] layout as the Inmobi banner, followed by nativeType and
            // color.
            idAry [0] = InmobiAdvertisement.GetInmobiAccountId ();
            idAry [1]= adUnitId;
            nativeAdView.Call("create", idAry ,nativeType,color);
        }
        
        /// <summary>
        /// Determines whether this instance is loaded.
        /// </summary>
        /// <returns><c>true</c> if this instance is loaded; otherwise, <c>false</c>.</returns>
        public bool IsLoaded(){
            return nativeAdView.Call<bool>("isLoaded");
        }

        /// <summary>
        /// Loads the ad.
        /// </summary>
        public void LoadAd() {
            nativeAdView.Call("loadAd");
        }
        /// <summary>
        /// Show the specified custom banner.
        /// </summary>
        /// <param name="w">The width.</param>
        /// <param name="h">The height.</param>
        /// <param name="x">The x coordinate.</param>
        /// <param name="y">The y coordinate.</param>
        public void ShowCustomBanner(int w,int h,int x,int y) {
            // The order w, h, x, y must match the Java show method.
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

        //resume
        public void OnResume(){
            // Forwards lifecycle to the Java view. CustomBannerItem reaches these through
            // CustomBannerView.OnResume and OnPause.
            nativeAdView.Call("onResume");
        }
        //pause
        public void OnPause() {
            nativeAdView.Call("onPause");
        }
    }
}
