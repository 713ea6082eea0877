/*
 * Shows in-house ads on Android by calling static methods on a Java AdvSDK class under the ad
 * library package. The class handle is created in Init, and until then every show, load and hide
 * call does nothing and IsReady returns false.
 */
using UnityEngine;

namespace SolneDex.Advertisement {
    public class SelfAndroidAdvertisement : SelfAdvertisement
    {

        private const string ANDROID_SDK_VERSION = "0.0.1";

        private static Advertisement mInstance;

        private string VersionInfo
        {
            get
            {
                // Yields "unity-/android-0.0.1": the Android constant is appended after the
                // "unity-" prefix.
                System.Text.StringBuilder sb = new System.Text.StringBuilder("unity-");
                return sb.Append("/android-").Append(ANDROID_SDK_VERSION).ToString();
            }
        }

        public static Advertisement GetSelfInstance()
        {
            if (mInstance == null)
            {
                mInstance = new SelfAndroidAdvertisement();
            }
            return mInstance;
        }

        private SelfAndroidAdvertisement()
        {
            if (Application.platform != RuntimePlatform.Android)
                return;
        }

        private AndroidJavaClass _plugin;

        public override string GetSdkVersion() {
            return VersionInfo;
        }

        private string mPlacementId;

        /// <summary>
        /// Ignores the manager argument and returns true once the Java class handle is made.
        /// </summary>
        public override bool Init(AdvertisementManager adMsg) {
            _plugin = new AndroidJavaClass(Utils.ADLIB_PKG_NAME + ".AdvSDK");
            return true;
        }
            
        public override void ShowGameAd() {
            if (_plugin != null) {
                _plugin.CallStatic("showGameAd", false);
            }
        }

        public override void ShowBanner() {
            if(_plugin != null) {
                _plugin.CallStatic("showBanner");
            }
        }

        /// <summary>
        /// Banner and interstitial readiness use separate Java queries; any other ad type, or a
        /// missing handle, reports not ready.
        /// </summary>
        public override bool IsReady(AdsType type) {
            if (type == AdsType.Banner) {
                if (_plugin != null) {
                    return _plugin.CallStatic<bool>("isReadySelfBanner");
                }
            } else if (type == AdsType.Interstitial) {
                if (_plugin!= null) {
                    return _plugin.CallStatic<bool>("isReadyGameAd");
                }
            }
            return false;
        }

        /// <summary>
        /// Only interstitial and banner types start a load; other types are ignored.
        /// </summary>
        public override void LoadAd(AdsType type) {
            if (type == AdsType.Interstitial) {
                if (_plugin != null) {
                    _plugin.CallStatic("loadGameAd");
                }
            } else if (type == AdsType.Banner) {
                if (_plugin != null ){
                    _plugin.CallStatic("loadSelfBannerAd");
                }
            }
        }

        /// <summary>
        /// Only banners can be hidden here; other types are ignored.
        /// </summary>
        public override void HideAd(AdsType type) {
            if (type == AdsType.Banner) {
                if (_plugin!=null) {
                    _plugin.CallStatic("hidBanner");
                }
            }
        }
    }
}
