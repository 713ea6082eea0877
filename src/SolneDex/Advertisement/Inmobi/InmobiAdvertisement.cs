/*
 * Adapts InMobi ads to the shared Advertisement contract by holding three ad items (banner,
 * interstitial and native "custom banner") and routing each AdsType request to the matching item.
 * Init must run first, because it creates the items that the show, hide, load and readiness
 * methods use without null checks. Placement IDs and the account ID come from
 * UmengOnlineConfig.ID_INMOBIS by fixed index: 0 is the account, 1 the banner, 2 the interstitial
 * and 3 the native ad. A fixed fallback string is used when the array is too short. Only the
 * native item is forwarded pause and resume.
 */
using System.Collections;
using UnityEngine;

namespace SolneDex.Advertisement.Inmobi
{
    public abstract class InmobiAdvertisement : Advertisement
    {
        /// <summary>
        /// 插件版本号
        /// </summary>
        private const string PLUGIN_VERSION = "4.8.2";
        /// <summary>
        /// 原生广告视图
        /// </summary>
        private CustomBannerItem _nativeView;
        /// <summary>
        /// banner广告 视图
        /// </summary>
        private BannerItem _bannerView;
        /// <summary>
        /// 游戏间广告视图
        /// </summary>
        private InterstitialItem _ngsAd;

        protected InmobiAdvertisement()
            : base()
        {
        }

        /// <summary>
        /// 广告供应商名称
        /// </summary>
        /// <value>The advertisers name.</value>
        public override AdvertisersPlatform.Name advertisersName { get { return AdvertisersPlatform.Name.inmobi; } }

        public override string GetPluginVersion()
        {
            return PLUGIN_VERSION;
        }

        /// <summary>
        /// Returns the shared instance from the Android subclass's accessor, typed as the base
        /// Advertisement.
        /// </summary>
        public static Advertisement GetInstance()
        {
            return InmobiAndroidAdvertisement.GetInmobiInstance();
        }

        /// <summary>
        /// 广告平台初始化
        /// </summary>
        public override bool Init(AdvertisementManager adMsg)
        {
            // Returns false before any item is created. Later calls to ShowBanner, ShowGameAd,
            // HideAd, IsReady or LoadAd would then dereference null fields.
            if (adMsg == null)
            {
                Debug.LogError("fb adv init fail, ad msg is null! ");
                return false;
            }
            //banner
            _bannerView = new BannerItem();
            _bannerView.Init(AdsType.Banner, GetPlacementId(AdsType.Banner), this);

            //游戏间广告
            _ngsAd = new InterstitialItem();
            // The close handler relays the interstitial's dismissal to the inherited
            // mOnDismissScreen callback. The callback is null-checked because callers may not have
            // subscribed.
            _ngsAd.didCloseEvent = delegate()
            {
                DebugPrintf("Handle Close Ad call c#");
                if (mOnDismissScreen != null)
                {
                    DebugPrintf("On Dismiss Screen c#");
                    mOnDismissScreen();
                }
            };
            _ngsAd.Init(AdsType.Interstitial, GetPlacementId(AdsType.Interstitial), this);

            AdCtrDebug.Log("InmobiAdvertisement:init============>", AdCtrDebug.NATIVE_DEBUG);
            //原生广告
            _nativeView = new CustomBannerItem();
            _nativeView.Init(AdsType.CustomBanner, GetPlacementId(AdsType.CustomBanner), this);

            AdCtrDebug.Log("InmobiAdvertisement:init fb successed.", AdCtrDebug.NATIVE_DEBUG);
            return true;
        }

        /// <summary>
        /// 显示banner
        /// </summary>
        public override void ShowBanner()
        {
            _bannerView.Show(null);
        }

        /// <summary>
        /// 显示图片广告
        /// </summary>
        public override void ShowGameAd()
        {
            _ngsAd.Show(null);
        }

        /// <summary>
        /// 显示原生广告
        /// </summary>
        public override void ShowGameNativeAd(int sw, int sh, int sx, int sy)
        {
            // Packs the four ints into a Rect under the key "rc". Unity's Rect takes x, y, width,
            // height, so the call reorders the arguments. For example, sw=300, sh=250, sx=10,
            // sy=20 gives a 300x250 rect at (10,20).
            _nativeView.Show(new Hashtable() { { "rc", new Rect(sx, sy, sw, sh) } });
        }

        public override void HideAd(AdsType type)
        {
            // Only banner and native views can be hidden here. Interstitial and any other type
            // fall through with no effect.
            if (type == AdsType.Banner)
            {
                _bannerView.Hide();
            }
            else if (type == AdsType.CustomBanner)
            {
                _nativeView.Hide();
            }
        }

        /// <summary>
        /// Any type other than the three handled ones reports not ready.
        /// </summary>
        public override bool IsReady(AdsType type)
        {
            if (type == AdsType.Banner)
            {
                return _bannerView.IsLoaded();
            }
            else if (type == AdsType.Interstitial)
            {
                return _ngsAd.IsLoaded();
            }
            else if (type == AdsType.CustomBanner)
            {
                AdCtrDebug.Log("InmobiAdvertisement:IsReady =" + _nativeView.IsLoaded(), AdCtrDebug.NATIVE_DEBUG);
                return _nativeView.IsLoaded();
            }
            return false;
        }

        /// <summary>
        /// Unhandled types are ignored, so nothing is loaded and no error is raised.
        /// </summary>
        public override void LoadAd(AdsType type)
        {
            if (type == AdsType.Interstitial)
            {
                _ngsAd.Load();
            }
            else if (type == AdsType.Banner)
            {
                _bannerView.Load();
            }
            else if (type == AdsType.CustomBanner)
            {
                //原生
                AdCtrDebug.Log("InmobiAdvertisement:LoadAd ！", AdCtrDebug.NATIVE_DEBUG);
                _nativeView.Load();
            }
        }

        /// <summary>
        /// 调用方须在 OnApplicationPause中调用
        /// </summary>
        public override void OnPause()
        {
            // The null check lets the lifecycle hooks run before Init without throwing.
            if (_nativeView != null)
            {
                _nativeView.OnPause();
            }
        }

        /// <summary>
        /// 调用方须在 OnApplicationPause中调用
        /// </summary>
        public override void OnResume()
        {
            if (_nativeView != null)
            {
                _nativeView.OnResume();
            }
        }

        public override void OnDestroy()
        {
            // Banner and interstitial are cleared after Destroy. _nativeView keeps its reference,
            // so a later OnPause or OnResume still reaches the destroyed native item.
            if (_nativeView != null)
            {
                _nativeView.Destroy();
            }
            if (_bannerView != null)
            {
                _bannerView.Destroy();
                _bannerView = null;
            }
            if (_ngsAd != null)
            {
                _ngsAd.Destroy();
                _ngsAd = null;
            }
        }

        /// <summary>
        /// Banner and interstitial return early. Every other type, including CustomBanner, falls
        /// through to the native placement at index 3. With ID_INMOBIS of length 3, the banner gets
        /// [1], the interstitial gets [2] and the native ad gets its fallback string.
        /// </summary>
        private string GetPlacementId(AdsType type)
        {
            if (type == AdsType.Banner)
            {
                string placementID = "YOUR_BANNER_PLACEMENT_ID";
                // Length > 1 guarantees index 1 exists. Each branch checks one more than the index
                // it reads.
                if (UmengOnlineConfig.ID_INMOBIS.Length > 1)
                {
                    placementID = UmengOnlineConfig.ID_INMOBIS[1];
                    DebugPrintf("InmobiAndroidAdvertisement:get umeng banner placement id is" + placementID);
                }
                else
                {
                    DebugPrintf("InmobiAndroidAdvertisement:get def banner placement id is" + placementID);
                }
                return placementID;
            }
            if (type == AdsType.Interstitial)
            {
                string placementID = "YOUR_INTERSTITIAL_PLACEMENT_ID";
                if (UmengOnlineConfig.ID_INMOBIS.Length > 2)
                {
                    placementID = UmengOnlineConfig.ID_INMOBIS[2];
                    DebugPrintf("InmobiAndroidAdvertisement:get umeng Interstitial placement id is" + placementID);
                }
                else
                {
                    DebugPrintf("InmobiAndroidAdvertisement:get def Interstitial placement id is" + placementID);
                }
                return placementID;
            }

            string PLACEMENT_ID_NATIVE = "YOUR_NATIVE_PLACEMENT_ID";
            if (UmengOnlineConfig.ID_INMOBIS.Length > 3)
            {
                PLACEMENT_ID_NATIVE = UmengOnlineConfig.ID_INMOBIS[3];
                DebugPrintf("InmobiAndroidAdvertisement:get umeng native placement id is" + PLACEMENT_ID_NATIVE);
            }
            else
            {
                DebugPrintf("InmobiAndroidAdvertisement:get def native placement id is" + PLACEMENT_ID_NATIVE);
            }
            return PLACEMENT_ID_NATIVE;
        }

        /// <summary>
        /// 获取inmobi appiD
        /// </summary>
        /// <returns>The inmobi account identifier.</returns>
        public static string GetInmobiAccountId()
        {
            // Index 0 holds the account ID. An empty config array yields the fallback string, and
            // the method never throws on length.
            string ret = "YOUR_INMOBI_ACCOUNT_ID";
            if (UmengOnlineConfig.ID_INMOBIS.Length > 0)
            {
                ret = UmengOnlineConfig.ID_INMOBIS[0];
                AdCtrDebug.Log("GetInmobiAccountId:call from c# accountId=" + ret, AdCtrDebug.NATIVE_DEBUG);
            }
            else
            {
                AdCtrDebug.Log("GetInmobiAccountId:call from c# use def accountId=" + ret, AdCtrDebug.NATIVE_DEBUG);
            }
            return ret;
        }

        /// <summary>
        /// Prefixes messages with the platform name, such as "inmobi:". Messages are written only
        /// while AdCtrDebug.IsOpenedDebug() is true, but the prefix string is built on every call
        /// regardless.
        /// </summary>
        private void DebugPrintf(string str)
        {
            string head = this.advertisersName.ToString() + ":";
            if (AdCtrDebug.IsOpenedDebug())
            {
                Debug.Log(head + str);
            }
        }
    }
}
