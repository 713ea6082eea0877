/*
 * Drives Audience Network banner, custom banner and interstitial ads behind the common
 * Advertisement interface. Init keeps the AdvertisementManager, builds one item per ad type with
 * placement IDs from GetPlacementId, and routes the interstitial's close callback to
 * mOnDismissScreen. Show, hide, load and readiness calls then dispatch on AdsType. Items get the
 * SDK's AdHandler component from GetAdHander, which reads the stored manager's GameObject, so Init
 * must store the manager before creating any items. Failed interstitial loads are only logged by
 * the item, with no retry or ID rotation.
 */
using System;
using System.Collections;
using UnityEngine;
using SolneDex.Advertisement;
using SolneDex.Advertisement.AudienceNetwork;

namespace SolneDex.Advertisement.AudienceNetwork {
    /// <summary>
    /// Facebook生命周期
    /// </summary>
    public abstract class FacebookAdvertisement : Advertisement {
        
        private const string PLUGIN_VERSION = "4.8.2";
        //管理广告消息
        private AdvertisementManager _advMsg;
        //banner
        private BannerItem _bannerView;
        //普通全屏广告
        private InterstitialItem _ngsAd;
        //本地普通广告
        private CustomBannerItem _nativeView;
        //约定方法
        protected FacebookAdvertisement() {
            
        }
        //获得Advertisers名称
        public override AdvertisersPlatform.Name advertisersName{
            get{
                return AdvertisersPlatform.Name.facebook;    
            }
        }
        //获得插件版本
        public override string GetPluginVersion(){
            return PLUGIN_VERSION;
        }
        //获取实力
        public static Advertisement GetInstance(){
            // Always returns the Android singleton, whatever platform the app is running on.
            return FacebookAndroidAdvertisement.GetFbInstance();
        }
        //初始化
        public override bool Init (AdvertisementManager adMsg) {
            // A null manager aborts before any item exists, leaving every item field null.
            if(adMsg == null) {
                Debug.LogError("fb adv init fail, ad msg is null! ");  
                return false;
            }
            // Stored first because the items' Init calls GetAdHander, which reads this manager.
            _advMsg = adMsg;
            _nativeView = new CustomBannerItem();
            // Each placement ID is computed before its Init, and the lookup may reset a config
            // index to -1.
            _nativeView.Init(AdsType.CustomBanner,GetPlacementId(AdsType.CustomBanner),this);
            _bannerView = new BannerItem();
            _bannerView.Init(AdsType.Banner,GetPlacementId(AdsType.Banner),this);
            _ngsAd = new InterstitialItem();
            _ngsAd.Init(AdsType.Interstitial,GetPlacementId(AdsType.Interstitial),this);
            // Assigned with =, so this replaces any close callback already on the ad object rather
            // than adding to it.
            _ngsAd.m_view.InterstitialAdDidClose = delegate() {
                DebugPrintf("Handle Close Ad call c#");
                if(mOnDismissScreen != null) {
                    DebugPrintf("On Dismiss Screen c#");
                    mOnDismissScreen();
                }
            };
            DebugPrintf("init fb successed.");
            return true;
        }

        public global::AudienceNetwork.AdHandler GetAdHander() {
            
            // Reuses the AdHandler already on the manager's GameObject and adds one only if none
            // is there, so all items share one component.
            global::AudienceNetwork.AdHandler _adHandler = _advMsg.gameObject.GetComponent<global::AudienceNetwork.AdHandler> ();
            if(_adHandler == null) {
                _adHandler = _advMsg.gameObject.AddComponent<global::AudienceNetwork.AdHandler> ();
            }
            return _adHandler;
        }
        

        //销毁
        public override void OnDestroy() {
            // Each item is destroyed and then nulled, so a second call releases nothing.
            if(_bannerView != null){
                _bannerView.Destroy();
                _bannerView = null;
            }
            if(_ngsAd != null) {
                _ngsAd.Destroy();
                _ngsAd = null;
            }
            if(_nativeView != null) {
                _nativeView.Destroy();
                _nativeView = null;
            }
        }
        //显示全屏广告
        public override void ShowGameAd() {
            // The item clears its ready flag before showing.
            _ngsAd.Show(null);
        }
        //显示本地广告
        public override void ShowGameNativeAd(int sw,int sh,int sx,int sy) {
            Hashtable args;
            args = new Hashtable();
            // Rect takes x, y, width, height; the item's Show reads it back from the rc key.
            args.Add("rc",new Rect(sx,sy,sw,sh));
            _nativeView.Show(args);
        }
        //隐藏广告
        public override void HideAd(AdsType type) {
            // Interstitials are not routed here, which matters because the Audience Network
            // InterstitialItem.Hide throws NotSupportedException.
            if(type == AdsType.Banner) {
                _bannerView.Hide();
            }else if(type == AdsType.CustomBanner) {
                _nativeView.Hide();
            }
        }
        //显示BANNER广告
        public override void ShowBanner() {
            _bannerView.Show(null);
        }
        //是否准备好
        public override bool IsReady(AdsType type) {
            // Other AdsType values report false.
            if(type == AdsType.Banner) {
                return _bannerView.IsLoaded();
            }else if(type == AdsType.Interstitial) {
                return _ngsAd.IsLoaded();
            }else if(type == AdsType.CustomBanner) {
                return _nativeView.IsLoaded();
            }
            return false;
        }
        //加载广告
        public override void LoadAd(AdsType type) {
            // Unlisted types do nothing.
            if(type == AdsType.Interstitial) {
                _ngsAd.Load();
            }else if(type == AdsType.Banner) {
                _bannerView.Load();
            } else if(type == AdsType.CustomBanner) {
                _nativeView.Load();
            }
        }
        //获得广告ID
        private string GetPlacementId(AdsType type) {
            // Banner and interstitial use an index into an ID array, with -1 selecting the single
            // fallback ID; the custom banner uses only its single ID.
            if(type == AdsType.Banner) {
                if(UmengOnlineConfig.INDEX_Banner_FB != -1) {
                    // An empty array sets the index to -1 for later calls and returns ID_FB
                    // without the empty check below.
                    if(UmengOnlineConfig.ID_Banner_FB.Length == 0) {
                        UmengOnlineConfig.INDEX_Banner_FB = -1 ;
                        return UmengOnlineConfig.ID_FB;
                    }
                    if(UmengOnlineConfig.INDEX_Banner_FB <= UmengOnlineConfig.ID_Banner_FB.Length - 1) {
                        return UmengOnlineConfig.ID_Banner_FB[UmengOnlineConfig.INDEX_Banner_FB];
                    }else{
                        // An index past the end clamps to the last entry, so three IDs and an
                        // index of 7 give the third ID.
                        return UmengOnlineConfig.ID_Banner_FB[UmengOnlineConfig.ID_Banner_FB.Length-1];
                    }
                }
                var id = UmengOnlineConfig.ID_FB;
                // A null or empty configured ID falls back to a placeholder literal.
                if(String.IsNullOrEmpty(id)) {
                    AdCtrDebug.Log("get facebook banner ad id fail!,use def Id!",AdCtrDebug.NATIVE_DEBUG);
                    id = "YOUR_FB_BANNER_PLACEMENT_ID";
                }
                return id;
            }else if(type == AdsType.Interstitial){
                // Same selection for interstitials, using the full-screen index, array and
                // fallback ID.
                if(UmengOnlineConfig.INDEX_Ngs_FB != -1) {
                    if(UmengOnlineConfig.ID_Ngs_FB.Length == 0) {
                        UmengOnlineConfig.INDEX_Ngs_FB = -1 ;
                        return UmengOnlineConfig.ID_FB_FULLSCREEN;
                    }
                    if(UmengOnlineConfig.INDEX_Ngs_FB <= UmengOnlineConfig.ID_Ngs_FB.Length - 1) {
                        return UmengOnlineConfig.ID_Ngs_FB[UmengOnlineConfig.INDEX_Ngs_FB];
                    }else{
                        return UmengOnlineConfig.ID_Ngs_FB[UmengOnlineConfig.ID_Ngs_FB.Length-1];
                    }
                }
                var id = UmengOnlineConfig.ID_FB_FULLSCREEN;
                if(String.IsNullOrEmpty(id)) {
                    AdCtrDebug.Log("get facebook Ngs ad id fail!,use def Id!",AdCtrDebug.NATIVE_DEBUG);
                    id = "YOUR_FB_INTERSTITIAL_PLACEMENT_ID";
                }
                return id;
            }else{
                //CustomBanner
                var id = UmengOnlineConfig.ID_FB_NATIVE;
                if(String.IsNullOrEmpty(id)) {
                    AdCtrDebug.Log("get facebook native ad id fail!,use def Id!",AdCtrDebug.NATIVE_DEBUG);
                    id = "YOUR_FB_NATIVE_PLACEMENT_ID";
                }
                return id;
            }
        }
        //输出Debug
        private void DebugPrintf(string str){
            string prefix = advertisersName.ToString() + ":";
            // Logs only when debugging is on, prefixed with the advertiser name.
            if(AdCtrDebug.IsOpenedDebug()) {
                Debug.Log(prefix+str);
            }
        }
    }//class termi.
}
