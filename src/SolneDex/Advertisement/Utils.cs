using System;
using System.Collections.Generic;
using UnityEngine;

namespace SolneDex.Advertisement
{
    /// <summary>
    /// Helpers of the ad system: which networks are bundled and what they serve, the device's
    /// network, language, screen and API level, and the install-time ad delay.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Java package of the ad library (AdvSDK, DevConfigInfo and the ad views).
        /// </summary>
        public static readonly string ADLIB_PKG_NAME = "com.solnedex.adlib";

        /// <summary>
        /// The networks whose SDK is bundled: admob, inmobi, vungle, unity, facebook and self.
        /// mq, gdtmobAdv, chartboost and mobilecore have no SDK in the game.
        /// </summary>
        public static bool IsPlatformSdkIn(AdvertisersPlatform.Name name)
        {
            switch (name)
            {
                case AdvertisersPlatform.Name.admob:
                case AdvertisersPlatform.Name.inmobi:
                case AdvertisersPlatform.Name.vungle:
                case AdvertisersPlatform.Name.unity:
                case AdvertisersPlatform.Name.facebook:
                case AdvertisersPlatform.Name.self:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsConnectToNetwork()
        {
            return Application.internetReachability != NetworkReachability.NotReachable;
        }

        /// <summary>
        /// The value under key, or the default (null for strings) when the key is absent.
        /// </summary>
        public static TValue TryGetValue<TKey, TValue>(Dictionary<TKey, TValue> dict, TKey key)
        {
            TValue value;
            return dict.TryGetValue(key, out value) ? value : default(TValue);
        }

        /// <summary>
        /// The device's language is Chinese.
        /// </summary>
        public static bool IsChinaRange()
        {
            SystemLanguage language = Application.systemLanguage;
            return language == SystemLanguage.Chinese || language == SystemLanguage.ChineseSimplified
                || language == SystemLanguage.ChineseTraditional;
        }

        /// <summary>
        /// The screen is tall enough (16:9 or taller) for a native ad and the bottom banner together.
        /// </summary>
        public static bool IsNativeScreenWithBanner()
        {
            return Screen.height * 9 >= Screen.width * 16;
        }

        /// <summary>
        /// At least ad_delay milliseconds have passed since the recorded install time.
        /// </summary>
        public static bool IsOverAdDelayTime()
        {
            return CurrentTimeMillis() - LocalConfiguration.GetInstallTimestamp() >= UmengOnlineConfig.ad_delay;
        }

        /// <summary>
        /// The device's Android API level is at least apiLevel.
        /// </summary>
        public static bool IsRequestSDKVersion(int apiLevel)
        {
            return LocalConfiguration.GetClientDeviceSDKVersion() >= apiLevel;
        }

        public static bool IsInteger(string s)
        {
            int value;
            return int.TryParse(s, out value);
        }

        /// <summary>
        /// The network serves interstitials (admob, facebook, inmobi, self) and its SDK is bundled.
        /// </summary>
        public static bool GetReadyForNgs(AdvertisersPlatform.Name name)
        {
            return IsPlatformSdkIn(name) && (name == AdvertisersPlatform.Name.admob || name == AdvertisersPlatform.Name.facebook
                || name == AdvertisersPlatform.Name.inmobi || name == AdvertisersPlatform.Name.self);
        }

        /// <summary>
        /// The network serves banners: the same networks as interstitials.
        /// </summary>
        public static bool GetReadyForBanner(AdvertisersPlatform.Name name)
        {
            return GetReadyForNgs(name);
        }

        /// <summary>
        /// Milliseconds since 1970-01-01 UTC, as Java's System.currentTimeMillis.
        /// </summary>
        public static long CurrentTimeMillis()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }
    }
}
