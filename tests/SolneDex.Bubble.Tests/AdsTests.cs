/*
 * Each test sets an online JSON config (single-quoted keys) through World helpers and starts the
 * advertisement manager. It then advances frames or game seconds and asserts on three things:
 * lines written to the shared Log, readiness read through Ads.Instance(...).IsReady, and the
 * settings parsed into UmengOnlineConfig. Log checks match or count substrings, so an ad only
 * counts when its line carries the exact phrase asserted. Dispose puts back the process-wide
 * culture and debug flags that the tests change, so later tests start from the same values.
 */
using System;
using System.Globalization;
using SolneDex.Advertisement;
using SolneDex.Analytics;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Ads = SolneDex.Advertisement.Advertisement;
using Name = SolneDex.Advertisement.AdvertisersPlatform.Name;

namespace SolneDex.Bubble.Tests
{
    public class AdsTests : World
    {
        /// <summary>
        /// xUnit calls this after every test. The resets run before base.Dispose, so World's
        /// teardown sees them. The UI culture matters because several tests switch to zh-CN to
        /// reach the China branches.
        /// </summary>
        public override void Dispose()
        {
            CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
            // The private static _isDebug is reset by reflection. If the field is renamed or made
            // non-static, GetField returns null and this line throws a NullReferenceException in
            // every test's teardown.
            typeof(AdCtrDebug).GetField("_isDebug", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
            GameAnalyticsManager.SetupDebug(false);
            base.Dispose();
        }

        [Fact]
        public void TheStartSetsUpTheNetworksLoadsAndShowsTheBannerAfterFourSeconds()
        {
            // ad_delay 0 clears the start delay, yet the banner is still expected only after the
            // four seconds of Run(4) below. admob has weight 1 for both the banner and the
            // interstitial (ngs), so it is the only choice.
            OnlineConfig("{'ad_ctrl': {'ad_delay': 0}, 'ad_ids': {'admob': 'am-b', 'admob_full': 'am-i'}, " +
                "'banner_ctrl': {'exe': 'on', 'admob': 1}, 'ngs_ctrl': {'exe': 'on', 'admob': 1}}");
            SceneManager.RegisterScene("Level", () => { });
            AudioTree();
            Make<GameLauncher>();
            Engine.Frames(2);

            var ads = AdvertisementManager.Instance;
            // Both singleton accessors must hand back the one AdvertisementManager the launcher
            // built.
            Assert.Same(ads, SingletonMonoBehavior<AdvertisementManager>.Instance);
            Assert.True(PlayerPrefs.HasKey("install_Time_key"));
            Assert.Contains("OnlineConfigAgent: update", Log.ToString());
            Assert.NotNull(ads.GetComponent<AudienceNetwork.AdHandler>());
            // Two frames are enough for the admob interstitial (am-i) to load.
            Assert.True(Ads.Instance(Name.admob).IsReady(AdsType.Interstitial));
            // Checked before the clock moves: at two frames the banner must not be out yet.
            Assert.DoesNotContain("banner am-b shown", Log.ToString());
            Run(4);
            Assert.Contains("GoogleMobileAds: banner am-b shown", Log.ToString());
            // Engine.Exceptions must stay empty through the whole start.
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void ShowBannerIsGatedPicksByWeightFallsBackRefreshesAndHides()
        {
            // refresh 5 is the banner reshow period in seconds. admob weighs 0 and self weighs 1,
            // so self is always picked, and admob (am-b) shows only as its fallback.
            var ads = StartAds("{'ad_ctrl': {'ad_delay': 0}, 'ad_ids': {'admob': 'am-b'}, " +
                "'banner_ctrl': {'exe': 'on', 'refresh': 5, 'admob': 0, 'self': 1}}");
            // Before level 6 is unlocked, ShowBanner must log no show, even after 4.5 seconds have
            // passed.
            ads.HideBanner();
            Run(4.5f);
            ads.ShowBanner();
            Assert.Equal(0, Count(Log.ToString(), "banner am-b shown"));

            // Past the ad-free levels: self is picked (admob weighs 0), it is not ready, so admob shows.
            LevelManagerService.Instance.unlockLevel(6);
            ads.ShowBanner();
            Assert.Equal(1, Count(Log.ToString(), "banner am-b shown"));
            // 5.1 seconds covers one refresh period of 5, so exactly one more show is logged: the
            // count goes from 1 to 2.
            Run(5.1f);
            Assert.Equal(2, Count(Log.ToString(), "banner am-b shown"));

            // After HideBanner the refresh must stop. The hide is the log's last line, and 6
            // seconds later the count is still 2.
            ads.HideBanner();
            Assert.EndsWith("banner am-b hidden" + Environment.NewLine, Log.ToString());
            Run(6);
            Assert.Equal(2, Count(Log.ToString(), "banner am-b shown"));
        }

        [Fact]
        public void ShowGameAdFollowsTheOrderAndChinaRulesFallsBackAndLoadsAgainAfterTheClose()
        {
            // admob (am-i) and facebook (fb-i) have equal weights. Which network the first show
            // picks is not asserted, only that the two shows cover both.
            var ads = StartAds("{'ad_ctrl': {'ad_delay': 0}, 'ad_ids': {'admob_full': 'am-i', 'fb_f': 'fb-i'}, " +
                "'ngs_ctrl': {'exe': 'on', 'admob': 1, 'facebook': 1}}");
            // Two frames let both interstitials load before the first show.
            Engine.Frames(2);

            // IntForOverTimes shows one interstitial. The parameterless call right after it must
            // show none, so the count stays at 1.
            ads.ShowGameAd(AdvertisementManager.PlayType.IntForOverTimes);
            Assert.Equal(1, Count(Log.ToString(), "interstitial"));
            ads.ShowGameAd();
            Assert.Equal(1, Count(Log.ToString(), "interstitial"));
            // The shown one is not ready any more, so the next falls back to the other network.
            ads.ShowGameAd();
            Assert.Contains("GoogleMobileAds: interstitial am-i shown", Log.ToString());
            Assert.Contains("AudienceNetwork: interstitial fb-i shown", Log.ToString());
            Assert.False(Ads.Instance(Name.admob).IsReady(AdsType.Interstitial));
            Assert.False(Ads.Instance(Name.facebook).IsReady(AdsType.Interstitial));

            // Three frames after the closes, both networks report ready again: each one loads
            // again after its ad closes.
            Engine.Frames(3);
            Assert.True(Ads.Instance(Name.admob).IsReady(AdsType.Interstitial));
            Assert.True(Ads.Instance(Name.facebook).IsReady(AdsType.Interstitial));

            // Under zh-CN, the calls with 1 and then 0 each show one more interstitial, taking the
            // count to 2 and then 3.
            CultureInfo.CurrentUICulture = new CultureInfo("zh-CN");
            ads.ShowGameAd(1);
            Assert.Equal(2, Count(Log.ToString(), "interstitial"));
            ads.ShowGameAd(0);
            Assert.Equal(3, Count(Log.ToString(), "interstitial"));
        }

        [Fact]
        public void AnInmobiInterstitialIsLoadedAgainAfterItCloses()
        {
            // inmobis packs four comma-separated ids. The expected log names the interstitial by
            // the first and third of them, acc and ngs.
            var ads = StartAds("{'ad_ctrl': {'ad_delay': 0}, 'ad_ids': {'inmobis': 'acc,ban,ngs,nat'}, " +
                "'ngs_ctrl': {'exe': 'on', 'inmobi': 1}}");
            ads.ShowGameAd(0);
            Assert.Contains("FullImAd: acc,ngs shown", Log.ToString());
            Assert.False(Ads.Instance(Name.inmobi).IsReady(AdsType.Interstitial));
            // Two frames after the show, the inmobi interstitial is ready again.
            Engine.Frames(2);
            Assert.True(Ads.Instance(Name.inmobi).IsReady(AdsType.Interstitial));
        }

        [Fact]
        public void NativeAdsLoadPerTheConfigAndDecideWithOrWithoutTheBanner()
        {
            // withBanner 1 lets the native ad (fb-n) share the screen with the facebook banner
            // (fb-b).
            var ads = StartAds("{'ad_ctrl': {'ad_delay': 0}, 'ad_ids': {'fb': 'fb-b', 'fb_n': 'fb-n'}, " +
                "'banner_ctrl': {'exe': 'on', 'facebook': 1}, 'native_ctrl': {'exe': 'on', 'withBanner': 1, 'facebook': 1}}");
            // Level 6 is past the ad-free levels, and two frames let the native ad load.
            LevelManagerService.Instance.unlockLevel(6);
            Engine.Frames(2);
            Assert.True(ads.GetNativeLoaded());

            // The argument decides the banner. false leaves the banner shown beside the native ad.
            // true hides the banner, and the call then answers false.
            Assert.True(ads.NeedShowNativeAd(false));
            Assert.EndsWith("banner fb-b shown" + Environment.NewLine, Log.ToString());
            Assert.False(ads.NeedShowNativeAd(true));
            Assert.EndsWith("banner fb-b hidden" + Environment.NewLine, Log.ToString());

            // A screen too short for both: the native ad shows without the banner.
            Screen.SetResolution(720, 960, true);
            Assert.True(ads.NeedShowNativeAd(false));
            Assert.EndsWith("banner fb-b hidden" + Environment.NewLine, Log.ToString());
        }

        [Fact]
        public void TheRewardListenerRunsWhenAVideoFinishes()
        {
            // unity_pos '1' and vungle_pos '2' place the first and second plays. Both networks
            // weigh 1 for every other play.
            var ads = StartAds("{'ad_ctrl': {'ad_delay': 0}, 'video_ctrl': {'unity': 1, 'vungle': 1, 'unity_pos': '1', 'vungle_pos': '2'}}");
            int rewards = 0;
            // The listener counts rewards; each finished video must call it exactly once.
            ads.SetRewardListener(() => rewards++);
            Assert.True(ads.IsVideoAdAvailable());

            ads.PlayVideo();
            // Two frames let the video finish and its reward run.
            Engine.Frames(2);
            Assert.Contains("UnityAds: video rewardedVideo shown", Log.ToString());
            Assert.Equal(1, rewards);
            ads.PlayVideo();
            Engine.Frames(2);
            Assert.Contains("VungleVideo: YOUR_VUNGLE_APP_ID shown", Log.ToString());
            Assert.Equal(2, rewards);

            // Plays the config does not place go by the equal weights, to both networks.
            for (int i = 0; i < 20; i++)
            {
                ads.PlayVideo();
                Engine.Frames(2);
            }
            // 22 rewards are the 2 placed plays plus the 20 weighted ones, each rewarded once.
            Assert.Equal(22, rewards);
            // The UnityAds count includes the first placed play. So a count of 3 to 20 means that
            // 2 to 19 of the 20 weighted plays went to unity, a wide range for how the equal
            // weights split them.
            Assert.InRange(Count(Log.ToString(), "UnityAds: video"), 3, 20);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void EachSectionIsParsedIntoItsSettingsAndAMissingSectionLeavesTheDefaults()
        {
            // Set before the config, which has no section for it; the assertion below expects it
            // unchanged.
            UmengOnlineConfig.op_mybanner = "0";
            StartAds("{'debug': {'debug': 'off'}, 'ad_ctrl': {'ad_delay': 60, 'tag': 'a,b'}, " +
                "'cn_ad_ids': {'admob': 'cn-am', 'fb': 'cn-fb'}, 'ad_ids': {'admob': 'am', 'inmobis': 'a,b,c,d'}, " +
                "'cn_ngs_ctrl': {'set': '2', 'exe': 'cn'}, 'ngs_ctrl': {'exe': 'world'}}");

            // ad_delay is read in seconds and stored in milliseconds: 60 becomes 60000.
            Assert.Equal(60000, UmengOnlineConfig.ad_delay);
            // tag 'a,b' is split on the comma into two entries.
            Assert.Equal(new[] { "a", "b" }, UmengOnlineConfig.TAG);
            // admob is in both id sections, and the ad_ids value wins. fb is only in cn_ad_ids, so
            // that value is used.
            Assert.Equal("am", UmengOnlineConfig.ID_ADMOB);
            Assert.Equal("cn-fb", UmengOnlineConfig.ID_FB);
            // 'a,b,c,d' gives four inmobi ids.
            Assert.Equal(4, UmengOnlineConfig.ID_INMOBIS.Length);
            Assert.Equal("0", UmengOnlineConfig.op_mybanner);
            // debug 'off' leaves the debug mode closed.
            Assert.False(AdCtrDebug.IsOpenedDebug());

            // cn_ngs_set 2 picks the interstitial section by region alone, even with Google Play.
            AndroidJava.DevConfigInfo.InstalledPackages.Add("com.android.vending");
            Assert.Equal("world", UmengOnlineConfig.GetGameAdParams()["exe"]);
            CultureInfo.CurrentUICulture = new CultureInfo("zh-CN");
            Assert.Equal("cn", UmengOnlineConfig.GetGameAdParams()["exe"]);
            // Parsing alone must not show any ad.
            Assert.Equal(0, Count(Log.ToString(), "shown"));
        }

        [Fact]
        public void PauseResumeQuitRateExitDialogDebugAndTheIconAdReachTheirTargets()
        {
            // debug 'on' opens the debug mode. dev lists two packages separated by a colon.
            var ads = StartAds("{'debug': {'debug': 'on'}, 'ad_ctrl': {'ad_delay': 0}, 'ad_ids': {'admob': 'am-b'}, " +
                "'dev_ctrl': {'exe': 'on', 'dev': 'com.a:com.b'}}");
            Assert.True(AdCtrDebug.IsOpenedDebug());
            Assert.Contains("GameAd_Sdk:", Log.ToString());

            // The engine's pause and focus events must reach the inmobi native ad. Quitting must
            // destroy the admob banner.
            Engine.ApplicationPause(true);
            Assert.Contains("InmobNative: paused", Log.ToString());
            Engine.ApplicationFocus(true);
            Assert.Contains("InmobNative: resumed", Log.ToString());
            Engine.ApplicationQuit();
            Assert.Contains("GoogleMobileAds: banner am-b destroyed", Log.ToString());

            // The rate and exit-dialog calls are passed to AdvSDK and logged with their argument.
            ads.ShowRate();
            ads.AllowShowExitDialog(true);
            Assert.Contains("AdvSDK: showRate", Log.ToString());
            Assert.Contains("AdvSDK: allowShowExitDialog True", Log.ToString());

            // With com.a installed, the icon ad is still available, and a click names com.b, the
            // other dev package.
            AndroidJava.DevConfigInfo.InstalledPackages.Add("com.a");
            Assert.True(ads.HaveIconAd());
            ads.ClickIconAd();
            Assert.Contains("AdvSDK: IconAdClicked com.b", Log.ToString());
        }
    }
}
