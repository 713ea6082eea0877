/*
 * Drives an InMobi interstitial through a Java full-screen ad object, which Init creates with the
 * account and placement IDs plus a listener proxy. The proxy lets the Java side report a dismissed
 * ad back to C#, where it invokes the didCloseEvent delegate captured at Init. Show, Load and
 * IsLoaded are direct Java calls.
 */
using System;
using System.Collections;
using UnityEngine;
using SolneDex.Advertisement;

namespace SolneDex.Advertisement.Inmobi {
    /// <summary>
    /// InterstitialItem
    /// </summary>
    public sealed class InterstitialItem : AdsItem {
        //InterstitialAdListenerProxy
        internal class InterstitialAdListenerProxy : AndroidJavaProxy {
            /// <summary>
            /// Holds the delegate given at construction, so later changes to didCloseEvent do not
            /// reach it.
            /// </summary>
            private Action mCloseEvent;
            /// <summary>
            /// Implements the Java DismissScreenListener interface from the ad library package, so
            /// Java can call onDismisscreen by name.
            /// </summary>
            public InterstitialAdListenerProxy(Action closeEvent) : base(Utils.ADLIB_PKG_NAME+".DismissScreenListener") {
                mCloseEvent = closeEvent;
            }

            //广告关闭消息
            void onDismisscreen() {
                // A null delegate is skipped, but the close is still logged.
                if(mCloseEvent != null) {
                    mCloseEvent ();
                }
                Debug.Log("IM: Close,GameAd");
            }
        }

        /// <summary>
        /// Must be set before Init, because Init passes its current value into the proxy.
        /// </summary>
        public System.Action didCloseEvent;
        private AndroidJavaObject mInterstitialView;
        
        public InterstitialItem(){
            
        }
        //初始化
        public override void Init(AdsType t, string id, Advertisement ad){
            base.Init(t, id,ad);
            AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
            mInterstitialView = new AndroidJavaObject(Utils.ADLIB_PKG_NAME + ".fullAd.FullImAd",activity);
            // Captures didCloseEvent at this moment; if it is null, closes are only logged.
            InterstitialAdListenerProxy imAdEvent = new InterstitialAdListenerProxy(didCloseEvent);
            string[] idAry = new string[2];
            idAry [0] = InmobiAdvertisement.GetInmobiAccountId ();
            idAry [1]= id;
            // The Java create call takes the ID array, account ID first, and the listener.
            mInterstitialView.Call ("create", idAry, imAdEvent);
        }
        
        //显示
        public override void Show(Hashtable args = null) {
            mInterstitialView.Call ("show");
        }
        
        //加载
        public override void Load() {
            mInterstitialView.Call ("loadAd");
        }
        
        public override bool IsLoaded(){
            // Readiness comes from Java on each call.
            return mInterstitialView.Call<bool>("isLoaded");
        }
    }//class termi.
}
