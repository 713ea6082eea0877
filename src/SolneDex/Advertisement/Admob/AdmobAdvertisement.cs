/*
 * Drives AdMob banner, native-style custom banner and interstitial ads behind the common
 * Advertisement interface, keeping one item object per ad type. Init builds the three items with
 * unit IDs from GetUnitId, which reads the shared static UmengOnlineConfig. It also hooks the
 * interstitial's load-failure and close events. The public show, hide, load and readiness calls
 * then dispatch on AdsType to the matching item. When an interstitial fails to load, the handler
 * either retries the same unit or moves the config index to the next interstitial unit ID and
 * rebuilds the item.
 */
using System;
using System.Collections;
using UnityEngine;
using GoogleMobileAds.Api;
using SolneDex.Advertisement;
using SolneDex.Advertisement.Admob;
using SoldevoUtil;

namespace SolneDex.Advertisement.Admob{

    public abstract class AdmobAdvertisement : Advertisement {
        private const string PLUGIN_VERSION = "3.0.2";

        /// <summary>
        /// Native-style ad placed by a pixel rectangle through ShowGameNativeAd; created in Init,
        /// released and nulled in OnDestroy.
        /// </summary>
        private CustomBannerItem _nativeView;
        private BannerItem _bannerView;
        private InterstitialItem _interstitial;
        /// <summary>
        /// Counts interstitial retries on the same unit ID. It is never reset, so at most three
        /// such retries happen over this object's lifetime (the post-increment lets the counter
        /// values 0, 1 and 2 through).
        /// </summary>
        private int _loadAdTimes;

        protected AdmobAdvertisement() {

        }

        public override AdvertisersPlatform.Name advertisersName {
            get {
                return AdvertisersPlatform.Name.admob;
            }
        }

        public override string GetPluginVersion() {
            return PLUGIN_VERSION;
        }

        /// <summary>
        /// Always returns the Android singleton, whatever platform the app is running on.
        /// </summary>
        public static Advertisement GetInstance(){
                return AdmobAndroidAdvertisement.GetAdmInstance();
        }

        //销毁
        public override void OnDestroy() {
            // Each item is destroyed and then nulled, so a second call finds nothing left to
            // release.
            if(_nativeView != null) {
                _nativeView.Destroy();
                _nativeView = null;
            }
            if(_bannerView != null) {
                _bannerView.Destroy();
                _bannerView = null;
            }
            if(_interstitial != null) {
                _interstitial.Destroy();
                _interstitial = null;
            }
        }
        //Admob 初始化
        public override bool Init(AdvertisementManager adMsg) {
            // Each GetUnitId call may reset a config index to -1 as a side effect before the item
            // receives its ID.
            _nativeView = new CustomBannerItem ();
            _nativeView.Init (AdsType.CustomBanner, GetUnitId (AdsType.CustomBanner), this);

            _bannerView = new BannerItem ();
            _bannerView.Init (AdsType.Banner, GetUnitId (AdsType.Banner),this);

            _interstitial = new InterstitialItem ();
            _interstitial.Init (AdsType.Interstitial, GetUnitId(AdsType.Interstitial),this);

            // The handlers go on the SDK's InterstitialAd object, not on the item, so any
            // replacement item needs them attached again, as HandleFailAdLoad does.
            _interstitial.m_view.OnAdFailedToLoad += HandleFailAdLoad;
            _interstitial.m_view.OnAdClosed+= HandleCloseAd;
            return true;
        }

        /// <summary>
        /// Forwards the SDK close event to mOnDismissScreen when a listener is set.
        /// </summary>
        private void HandleCloseAd(object sender, EventArgs args){
            DebugPrintf ("Handle Close Ad call c#");
            if(mOnDismissScreen!= null) {
                DebugPrintf ("On Dismiss Screen c#");
                mOnDismissScreen ();
            }
        }

        /// <summary>
        /// Example with three interstitial IDs and the index at 0: the first failure moves to index
        /// 1 and the second to index 2, each with a fresh item. After that the index is the last
        /// one, so later failures retry that unit until _loadAdTimes reaches 3.
        /// </summary>
        private void HandleFailAdLoad(object sender, AdFailedToLoadEventArgs args){
            DebugPrintf ("Load Error Code=" + args.Message);
            // Index -1 means the single configured ID is in use, so there is no next unit to move
            // to and the same unit is retried.
            if(UmengOnlineConfig.INDEX_Ngs_AM == -1) {
                if(_loadAdTimes++ < 3) {
                    _interstitial.Load ();//loadAd
                }
            }else if(UmengOnlineConfig.INDEX_Ngs_AM >= UmengOnlineConfig.ID_Ngs_AM.Length-1) {
                if(_loadAdTimes++ < 3) {
                    _interstitial.Load ();//loadAd
                }
            }else{
                // The index is advanced before GetUnitId runs below, so the rebuilt item is
                // created with the next unit ID.
                UmengOnlineConfig.INDEX_Ngs_AM ++;
                // Moving to a new unit does not count against _loadAdTimes; only in-place retries
                // do.
                _interstitial.Destroy ();
                _interstitial = null;
                _interstitial = new InterstitialItem();
                _interstitial.Init(AdsType.Interstitial,GetUnitId(AdsType.Interstitial),this);
                // This same method is attached to the new object, so its next failure continues
                // the chain.
                _interstitial.m_view.OnAdFailedToLoad += HandleFailAdLoad;
                _interstitial.m_view.OnAdClosed+= HandleCloseAd;
                _interstitial.Load ();//loadAd
            }
        }

        //显示ad
        public override void ShowGameAd() {
            // InterstitialItem clears its loaded flag before showing, so IsReady stays false until
            // another load completes.
            _interstitial.Show (null);
        }
        //准备好
        public override bool IsReady(AdsType type) {
            // Banner and interstitial readiness come from flags raised by the SDK's loaded events;
            // the custom banner asks the Java view directly.
            if(type == AdsType.Banner) {
                return _bannerView.IsLoaded();
            }else if(type == AdsType.CustomBanner) {
                return _nativeView.IsLoaded();
            }else if(type == AdsType.Interstitial) {
                return _interstitial.IsLoaded();
            }
            // Any other AdsType is never reported ready.
            return false;
        }

        //显示原生广告
        public override void ShowGameNativeAd(int w, int h,int x, int y) {
            // Packs the rectangle under the key rc, which CustomBannerItem.Show reads back as
            // width, height, x, y.
            Hashtable args ;
            args = new Hashtable ();
            args.Add ("rc", new Rect (x, y, w, h));
            _nativeView.Show (args);
        }

        //隐藏
        public override void HideAd(AdsType type){
            // Interstitials have no hide step here; any type other than the two banners is
            // ignored.
            if(type == AdsType.Banner) {
                _bannerView.Hide ();
            }else if(type == AdsType.CustomBanner) {
                _nativeView.Hide ();
            }
        }

        //显示BANNER, 参数为空
        public override void ShowBanner() {
            if(_bannerView == null){
                DebugPrintf ("show interstitialad fail,interstitialad view is null" );
                return;
            }
            _bannerView.Show (null);
        }

        //加载广告
        public override void LoadAd(AdsType type){
            // Types other than the three handled here do nothing.
            if(type == AdsType.Interstitial) {
                _interstitial.Load ();
            }else if(type == AdsType.Banner) {
                _bannerView.Load ();
            }else if(type == AdsType.CustomBanner) {
                _nativeView.Load ();
            } 
        }
        // Returns the ad unit ID for the ad format corresponding to |type|.
        //获得ID
        private string GetUnitId(AdsType type){
            // Banner and interstitial follow one pattern: an index of -1 selects the single
            // fallback ID, and otherwise the index picks from an ID array and is clamped to its
            // last entry. The custom banner uses only its single ID.
            if (type == AdsType.Banner) {
                if (UmengOnlineConfig.INDEX_Banner_AM != -1) {
                    // An empty array switches the index to -1 for later calls and returns ID_ADMOB
                    // directly, without the empty-string check below.
                    if (UmengOnlineConfig.ID_Banner_AM.Length == 0) {
                        UmengOnlineConfig.INDEX_Banner_AM = -1 ;
                        return UmengOnlineConfig.ID_ADMOB;
                    }
                    if (UmengOnlineConfig.INDEX_Banner_AM <= UmengOnlineConfig.ID_Banner_AM.Length - 1) {
                        return UmengOnlineConfig.ID_Banner_AM [UmengOnlineConfig.INDEX_Banner_AM];
                    } else {
                        // Clamps to the last entry: with two IDs and an index of 5, the second ID
                        // is returned.
                        return UmengOnlineConfig.ID_Banner_AM [UmengOnlineConfig.ID_Banner_AM.Length - 1];
                    }
                }
                var id = UmengOnlineConfig.ID_ADMOB;
                // A null or empty configured ID falls back to a placeholder literal and is logged
                // under the banner debug category.
                if(String.IsNullOrEmpty(id)) {
                    AdCtrDebug.Log("get admob banner id fail!,use def Id!",AdCtrDebug.BANNER_DEBUG);
                    id = "YOUR_ADMOB_BANNER_UNIT_ID";
                }
                return id;
            } else if(type == AdsType.Interstitial){
                // Same selection as the banner branch, using the interstitial index and ID array;
                // HandleFailAdLoad advances this index.
                if(UmengOnlineConfig.INDEX_Ngs_AM != -1) {
                    if(UmengOnlineConfig.ID_Ngs_AM.Length == 0) {
                        UmengOnlineConfig.INDEX_Ngs_AM = -1 ;
                        return UmengOnlineConfig.ID_ADMOB_FULLSCREEN;
                    }
                    if(UmengOnlineConfig.INDEX_Ngs_AM <= UmengOnlineConfig.ID_Ngs_AM.Length - 1) {
                        return UmengOnlineConfig.ID_Ngs_AM[UmengOnlineConfig.INDEX_Ngs_AM];
                    }else{
                        return UmengOnlineConfig.ID_Ngs_AM[UmengOnlineConfig.ID_Ngs_AM.Length-1];
                    }
                }
                var id = UmengOnlineConfig.ID_ADMOB_FULLSCREEN;
                if(String.IsNullOrEmpty(id)) {
                    AdCtrDebug.Log("get admob Ngs id fail!,use def Id!",AdCtrDebug.AD_DEBUG);
                    id = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
                }
                return id;
            } else {
                // The custom banner has no ID array or index, only the single native ID with its
                // placeholder fallback.
                var id = UmengOnlineConfig.ID_ADMOB_NATIVE;
                if(String.IsNullOrEmpty(id)) {
                    AdCtrDebug.Log("get admob native ad id fail!,use def Id!",AdCtrDebug.NATIVE_DEBUG);
                    id = "YOUR_ADMOB_NATIVE_UNIT_ID";
                }
                return id;
            }
        }
        //获得广告请求
        public AdRequest createAdRequest() {
            AdRequest.Builder builder = new AdRequest.Builder ();
            return builder.Build ();
        }
        //调试
        private void DebugPrintf(string str){
            string prefix = advertisersName.ToString() + ":";
            // Messages are written only when AdCtrDebug reports debugging is on, prefixed with the
            // advertiser name and a colon.
            if(AdCtrDebug.IsOpenedDebug()) {
                Debug.Log(prefix+str);
            }
        }

    }//class termi.
}
