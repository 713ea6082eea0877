/*
 * Coordinates the game's ads as a service: Awake creates the MediationAdAdapter that most public
 * calls forward to, and OnFinishSetup loads online Umeng configuration, initializes each platform
 * whose SDK is present and starts AdStart. AdStart prepares interstitial, banner and native ads
 * and may start the banner timer that Update advances. Interstitial orders 0 and 1 share a counter
 * in LocalConfiguration, and the native helpers turn a world or screen height into a pixel
 * rectangle. Focus, pause and quit events are passed to every present platform.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SolneDex.Advertisement;
using SolneDex.Advertisement.Admob;
using SolneDex.Advertisement.Inmobi;
using SolneDex.Advertisement.AudienceNetwork;
using UnityEngine;

namespace SolneDex.Advertisement
{
    public class AdvertisementManager : SystemService
    {
        #region property and constant
        public static readonly string ADVSDK_CLASS_NAME = Utils.ADLIB_PKG_NAME + ".AdvSDK";

        /// <summary>
        /// How a cut scene asks for an interstitial: IntForOverTimes is the ad before its dialog (order 0).
        /// </summary>
        public enum PlayType
        {
            IntForOverTimes = 0
        }

        public static AdvertisementManager Instance
        {
            get { return SingletonMonoBehavior<AdvertisementManager>.Instance; }
        }
        #endregion

        #region public method

        /// <summary>
        /// AdStart and the public ad methods use mAdAdapter without a null check, so it must exist
        /// before any of them runs.
        /// </summary>
        private void Awake()
        {
            this.mAdAdapter = new MediationAdAdapter();
        }
        /// <summary>
        /// Umeng data is loaded and updated before AdStart, which reads the banner switch and
        /// banner parameters from UmengOnlineConfig; the native type becomes SQUARE only after the
        /// platforms' Init calls.
        /// </summary>
        public override void OnFinishSetup()
        {
            storeTestUmengConfig = testUmengCfg;
			LocalConfiguration.SetupInstallTimestamp();
			UmengOnlineConfig.InitUmengData();
			mUmengOnlineBridge = IOnlineConfigAgentBridge.getInstance();
			mUmengOnlineBridge.UpdateOnlineConfig();
			InitAdv ();

			SetNativeAdType (AdsNativeType.SQUARE);
			StartCoroutine (AdStart ());

			base.OnFinishSetup ();
		}

        /// <summary>
        /// Only gaining focus acts, reloading Umeng data and calling OnResume on each present
        /// platform; start is 0 and end is 10, so the loop covers mq through self.
        /// </summary>
        private void OnApplicationFocus(bool focusStatus)
        {
            if (focusStatus)
            {
                UmengOnlineConfig.InitUmengData();

                for (int id = (int)AdvertisersPlatform.Name.start; id < (int)AdvertisersPlatform.Name.end; ++id)
                {
                    AdvertisersPlatform.Name platformName = (AdvertisersPlatform.Name)id;
                    if (Utils.IsPlatformSdkIn(platformName))
                    {
                        Advertisement.Instance(platformName).OnResume();
                    }
                }
            }
        }

        /// <summary>
        /// Unpausing does nothing here; OnResume comes only from OnApplicationFocus.
        /// </summary>
        private void OnApplicationPause(bool pauseStatus)
        {
            if (pauseStatus)
            {
                for (int id = (int)AdvertisersPlatform.Name.start; id < (int)AdvertisersPlatform.Name.end; ++id)
                {
                    AdvertisersPlatform.Name platformName = (AdvertisersPlatform.Name)id;
                    if (Utils.IsPlatformSdkIn(platformName))
                    {
                        Advertisement.Instance(platformName).OnPause();
                    }
                }
            }
        }

        private void OnApplicationQuit()
        {
            for (int id = (int)AdvertisersPlatform.Name.start; id < (int)AdvertisersPlatform.Name.end; ++id)
            {
                AdvertisersPlatform.Name platformName = (AdvertisersPlatform.Name)id;
                if (Utils.IsPlatformSdkIn(platformName))
                {
                    Advertisement.Instance(platformName).OnDestroy();
                }
            }
        }

        /// <summary>
        /// Counts unscaled seconds so a Time.timeScale of 0 does not stop it; when _CurTime reaches
        /// _BannerRefresh the banner is reselected and the count restarts at 0, dropping any
        /// overshoot, so refresh 30 means about every 30 seconds.
        /// </summary>
        void Update()
        {
            if (this._BannerLoopStart == false)
            {
                return;
            }

            this._CurTime += Time.unscaledDeltaTime;

            if (this._CurTime >= this._BannerRefresh)
            {
                this.mAdAdapter.ReSelectedBanner();
                this._CurTime = 0;
            }
        }

        #endregion

        /// <summary>
        /// A false Init only logs a warning; the loop goes on to the next platform.
        /// </summary>
        private void InitAdv()
        {
            for (int id = (int)AdvertisersPlatform.Name.start; id < (int)AdvertisersPlatform.Name.end; ++id)
            {
                AdvertisersPlatform.Name platformName = (AdvertisersPlatform.Name)id;

                if (Utils.IsPlatformSdkIn(platformName))
                {

                    bool result = Advertisement.Instance(platformName).Init(this);
                    if (!result)
                    {
                        Debug.LogWarning("init " + platformName + " adv fail!");
                    }
                }
            }
        }

        /// <summary>
        /// Without a network it only logs, and nothing in this class starts it again, so nothing is
        /// prepared on that run; the preparation steps run even when banners are switched off.
        /// </summary>
        private IEnumerator AdStart()
        {
            AdCtrDebug.Log("adStart:========>isConnectedNetwork=" + Utils.IsConnectToNetwork(), AdCtrDebug.UMENG_DEBUG);
            if (Utils.IsConnectToNetwork())
            {
                AdCtrDebug.Log("AD_START", "Start Ad");
                this.mAdAdapter.CacheGameAd();
                this.mAdAdapter.InitBannerAd();
                ReadBannerSettings();
                this.mAdAdapter.NativeAdInit();

                if (UmengOnlineConfig.GetBannerSwitch())
                {
                    // Scaled time, so a Time.timeScale of 0 holds the first banner selection here.
                    yield return new WaitForSeconds(4);
                    this.mAdAdapter.ReSelectedBanner();
                    this._BannerLoopStart = true;
                    // The timer keeps running unless _BannerType is 0 and the chosen banner is not
                    // self; the default type 1 always keeps it running.
                    AdvertisersPlatform.Name curName = this.mAdAdapter.GetCurrentBannerAdName();
                    AdCtrDebug.Log("showAdBanner:========>start Timer for Banner aType=" + this._BannerType + " currentBannerName=" + curName, "SDKCtr");

                    //如果是banner的即时刷新，并且不是自主游戏的banner
                    if (this._BannerType == 0 && curName != AdvertisersPlatform.Name.self)
                    {
                        AdCtrDebug.Log("Stop Timer for Banner", "BannerAD");
                        this._BannerLoopStart = false;
                    }
                }
            }
            else
            {
                AdCtrDebug.Log("NetWork is Not available", "Start Ad");
            }
            yield break;
        }

        /// <summary>
        /// Missing, empty or unparseable values fall back to refresh 30 and type 1: refresh "45"
        /// with no type gives 45 and 1, refresh "abc" gives 30. A null or empty map returns before
        /// assigning, leaving both fields at earlier values, 0 on the first run.
        /// </summary>
        private void ReadBannerSettings()
        {
            Dictionary<string, string> param = UmengOnlineConfig.GetBannerParams();

            if (param == null || param.Count == 0)
            {
                return;
            }

            string refreshStr = Utils.TryGetValue<string, string>(param, "refresh");
            string typeVal = Utils.TryGetValue<string, string>(param, "type");

            int refreshTime = 30;
            if (!string.IsNullOrEmpty(refreshStr))
            {
                try
                {
                    refreshTime = int.Parse(refreshStr);
                }
                catch (Exception e)
                {
                    refreshTime = 30;
                }

            }
            this._BannerRefresh = refreshTime;

            int type = 1;
            if (!string.IsNullOrEmpty(typeVal))
            {
                try
                {
                    type = int.Parse(typeVal);
                }
                catch (Exception e)
                {
                    type = 1;
                }
            }
            this._BannerType = type;
        }

        public void HideBanner()
        {
            mAdAdapter.HideAllBanner();
        }

        /// <summary>
        /// Shows nothing for players flagged ad-free or whose last unlocked level is not above
        /// NONE_AD_LEVEL: with NONE_AD_LEVEL 5, level 5 shows nothing and level 6 shows the banner.
        /// NeedShowNativeAd's banner requests also go through this check.
        /// </summary>
        public void ShowBanner()
        {
            var lvlManager = Bubble.LevelManagerService.Instance;
            var cur = Bubble.UserProfileManager.Instance.GetPlayer();
            var max = lvlManager.getLastUnlockLevel();
            var showAD = !cur.m_IsNoneAdsPlayer && max > cur.NONE_AD_LEVEL;
            if (!showAD) return;
            mAdAdapter.ShowBannerAd();
        }

        /// <summary>
        /// Orders 0 and 1 coordinate through the NGS counter so one pair gives one interstitial. If
        /// the online config says before-show, order 0 sets the counter to 1 and shows, and the
        /// next order 1 sees 1, skips and resets it to 0; otherwise order 0 sets 0 without showing
        /// and order 1 shows. An order 1 with no order 0 before it finds 0 and shows.
        /// </summary>
        public void ShowGameAd(int order)
        {
            AdCtrDebug.Log("ShowGameAd Start order=" + order, AdCtrDebug.AD_DEBUG);
            // In the China range only order 0 shows, and the counter is neither read nor changed.
            if (Utils.IsChinaRange())
            {
                AdCtrDebug.Log("ShowGameAd current Language = CN", AdCtrDebug.AD_DEBUG);
                if (order == 0)
                {
                    this.mAdAdapter.ShowGameAd();
                }
                return;
            }

            if (order > 1 || order < 0)
            {
                AdCtrDebug.Log("order is error! order=" + order, AdCtrDebug.AD_DEBUG);
                return;
            }

            // order = 0 很多时候都是应用的开头，这个时候不传参数也没用 

            if (order == 0)
            {
                bool isBeforeShow = UmengOnlineConfig.GetNgsShowOrder();
                AdCtrDebug.Log("order = 0 and isBeforeShow=" + isBeforeShow, AdCtrDebug.AD_DEBUG);
                if (isBeforeShow) //在升级旧结算之前
                {
                    LocalConfiguration.SetNgsTimes(1);//如果游戏中产生的升级情况 ，保证在order=1的时候，适配旧结算显示
                    this.mAdAdapter.ShowGameAd();
                }
                else
                {
                    LocalConfiguration.SetNgsTimes(0);
                }
            }
            else
            {
                if (LocalConfiguration.GetNgsTimes() == 0)
                {
                    this.mAdAdapter.ShowGameAd();
                }
                LocalConfiguration.SetNgsTimes(0);
            }
        }

        public void ShowGameAd(PlayType type)
        {
            ShowGameAd((int)type);
        }

        /// <summary>
        /// The ad after a cut scene's dialog (order 1).
        /// </summary>
        public void ShowGameAd()
        {
            ShowGameAd(1);
        }

        // 300x250广告加载标记
        public bool GetNativeLoaded()
        {
            return this.mAdAdapter.GetIsShowNativeAd();
        }
        public void NativeAdShow(int width, int height, int x, int y)
        {
            this.mAdAdapter.NativeAdShow(width, height, x, y);
        }

        public void ShowRate()
        {
            AndroidJavaClass advSdk = new AndroidJavaClass(ADVSDK_CLASS_NAME);
            advSdk.CallStatic("showRate");
        }

        public void NativeAdHide()
        {
            this.mAdAdapter.NativeAdHide();
        }

        public bool GetNativeWithBanner()
        {
            return this.mAdAdapter.GetNativeWithBanner();
        }

        public bool GetNativeWithNgs()
        {
            return this.mAdAdapter.GetNativeWithNgs();
        }

        /// <summary>
        /// CustomBannerItem.Init reads this value when it creates its view, so only views created
        /// afterwards see a change.
        /// </summary>
        public void SetNativeAdType(AdsNativeType type)
        {
            UmengOnlineConfig.nativeType = type;
        }

        /// <summary>
        /// With requestNgs the banner is hidden and the result is true only if the native ad is
        /// loaded and allowed with NGS. Otherwise the result is the loaded flag: if loaded, the
        /// banner is shown or hidden by GetNativeWithBanner; if not, the banner is shown.
        /// </summary>
        public bool NeedShowNativeAd(bool requestNgs)
        {
            bool isShowNative = GetNativeLoaded();
            bool nativeWithNgs = GetNativeWithNgs();
            bool nativeWintBanner = GetNativeWithBanner();

            // NgsScene
            if (requestNgs)
            {
                HideBanner();
                isShowNative = nativeWithNgs && isShowNative;
            }
            else
            {
                if (isShowNative)
                {
                    if (nativeWintBanner)
                    {
                        ShowBanner();
                    }
                    else
                    {
                        HideBanner();
                    }
                }
                else
                {
                    ShowBanner();
                }
            }
            AdCtrDebug.Log("NeedShowNativeAd:======>isShowNative =" + isShowNative + " requestNgs=" + requestNgs + " nativeWithNgs=" + nativeWithNgs + " nativeWintBanner=" + nativeWintBanner, AdCtrDebug.NATIVE_DEBUG);
            return isShowNative;
        }
        /// <summary>
        /// Returns the upward shift in screen pixels that keeps the ad's bottom at or above 92.5 /
        /// (orthographicSize * 200) of the screen height, or 0 without a loaded native ad. When
        /// isScreenPos is false, world y becomes (orthographicSize + y) / (2 * orthographicSize) of
        /// Screen.height; the ad is paddingSide of Screen.width wide and that width divided by 1.47
        /// high.
        /// </summary>
        public float GetNativeAdWithBannerOffset(float y, float paddingSide, float orthographicSize, bool isScreenPos = true)
        {
            float offsetY = 0f;
            if (!GetNativeLoaded())
            {
                return offsetY;
            }

            Vector2 achorScale = new Vector2(0f, orthographicSize * 2f);
            float achorScaleY = (orthographicSize + y) / achorScale.y;

            Vector2 curScreen = new Vector2(Screen.width, Screen.height);

            float screenY = y;
            if (!isScreenPos)
            {
                screenY = achorScaleY * curScreen.y;
            }
            float padding = curScreen.x * paddingSide;
            float adHeight = padding / 1.47f;
            float bottom = screenY - adHeight;

            float zoomY = 92.5f / (achorScale.y * 100f) * curScreen.y;

            //如果广告位值超出了边界  将广告适配到边界位置
            if (bottom <= 0)
            {
                // An ad reaching the bottom edge is pinned at 20 pixels. On 1080x1920 with
                // orthographicSize 5, paddingSide 0.8 and world y -4: screenY 192, height about
                // 587.8, bottom about -395.8 becomes 20, the limit is 177.6 and 157.6 is returned.
                adHeight = screenY - 20f;
                padding = adHeight * 1.47f;
                bottom = 20f;
            }

            if (bottom < zoomY)
            {
                offsetY = zoomY - bottom;
            }
            return offsetY;
        }

        /// <summary>
        /// Uses the same conversion, then clamps at bottom 0 without the 20 pixel margin, adds half
        /// the height for isMidPivot, raises bottom to a positive limitBot, truncates to int and
        /// shows the ad with x -1.
        /// </summary>
        public void ShowNativeAdConvertCoord(float y, float paddingSide, float orthographicSize, float limitBot = 0, bool isMidPivot = false, bool isScreenPos = true)
        {
            if (!GetNativeLoaded())
            {
                return;
            }

            Vector2 achorScale = new Vector2(0f, orthographicSize * 2f);
            float achorScaleY = (orthographicSize + y) / achorScale.y;

            Vector2 curScreen = new Vector2(Screen.width, Screen.height);

            float screenY = y;
            if (!isScreenPos)
            {
                screenY = achorScaleY * curScreen.y;
            }
            float padding = curScreen.x * paddingSide;
            float adHeight = padding / 1.47f;
            float bottom = screenY - adHeight;

            // 处理广告适配问题，如果评分按钮超出下边界，适配评分按钮，上移300x250广告
            if (bottom < 0)
            {
                // Shrinks the ad to fit between 0 and screenY, keeping the 1.47 ratio: on
                // 1080x1920 with screen y 192 and paddingSide 0.8, height 192, width 282.24,
                // bottom 0; isMidPivot makes bottom 96 and limitBot 150 then makes it 150, giving
                // NativeAdShow(282, 192, -1, 150).
                adHeight = screenY;
                padding = adHeight * 1.47f;
                bottom = 0;
            }

            if (isMidPivot)
            {
                //按钮锚定适配宽高，屏幕锚定适配屏幕宽高
                bottom += adHeight / 2f;
            }

            if (limitBot > 0 && bottom < limitBot)
            {
                bottom = limitBot;
            }
            NativeAdShow((int)padding, (int)adHeight, -1, (int)bottom);
            // Logs on every call, regardless of AdCtrDebug.
            Debug.LogFormat("showNativeAdConvertCoord:------------> y ={0} bottom={1},limitBot ={2} w={3} h={4}", y, bottom, limitBot, padding, adHeight);
        }

        public void PlayVideo()
        {
            this.mAdAdapter.PlayVideo(true);
        }

        public bool IsVideoAdAvailable()
        {
            return this.mAdAdapter.CanPlayVideo();
        }

        public void SetRewardListener(Action rewardListener)
        {
            this.mAdAdapter.SetRewardListener(rewardListener);
        }

        public bool HaveIconAd()
        {
            return mAdAdapter.HaveDevAdSwitch();
        }

        public void ClickIconAd()
        {
            mAdAdapter.IconAdClicked();
        }

        public void AllowShowExitDialog(bool isRequest)
        {
            AndroidJavaClass advSdk = new AndroidJavaClass(ADVSDK_CLASS_NAME);
            advSdk.CallStatic("allowShowExitDialog",isRequest);
        }

        #region serialized propertys

        [SerializeField]
        private string testUmengCfg;

        #endregion

        private LocalConfiguration mLocalConfiguration;
        private IOnlineConfigAgentBridge mUmengOnlineBridge;

        private MediationAdAdapter mAdAdapter;

        public static string storeTestUmengConfig;

        private int _BannerType;
        private int _BannerRefresh;
        private float _CurTime;
        private bool _BannerLoopStart;
    }
}
