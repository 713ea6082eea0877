/*
 * Wraps the Audience Network InterstitialAd as an AdsItem. Init creates the ad for a placement ID
 * and registers it with the owner's shared AdHandler. It also sets delegates that raise a ready
 * flag on load and log the other events. Show clears that flag, Load asks the SDK for a new ad,
 * and Destroy disposes it. Hide is not supported.
 */
using System;
using System.Collections;
using UnityEngine;
using AudienceNetwork;
using SolneDex.Advertisement;

namespace SolneDex.Advertisement.AudienceNetwork {
    /// <summary>
    /// InterstitialItem
    /// </summary>
    public sealed class InterstitialItem : AdsItem {
        public InterstitialAd m_view;
        
        public InterstitialItem(){
            
        }

        //初始化
        public override void Init(AdsType t, string id,Advertisement ad){
            base.Init(t, id,ad);
            DebugPrintf("facebookAd:facebook CustomBannerItem ad init id is="+id);
            _isLoaded = false;
            m_view = new InterstitialAd(id);
            // ad must be a FacebookAdvertisement whose Init has already stored its manager,
            // because GetAdHander reads that manager.
            AdHandler _adHandler = (ad as FacebookAdvertisement).GetAdHander();
            m_view.RegisterHandler(_adHandler);
            m_view.InterstitialAdDidLoad = delegate() {
                DebugPrintf("facebookAd:facebook Interstitial ad loaded.");
                _isLoaded = true;
                DebugPrintf("facebookAd:facebook Ad loaded. Click show to present!");
            };
            // A failure is only logged; the flag stays false and nothing reloads.
            m_view.InterstitialAdDidFailWithError = delegate(string error) {
                DebugPrintf("facebookAd:facebook Interstitial ad failed to load with error: " + error);
                DebugPrintf("Interstitial ad failed to load. Check console for details.");
            };
            m_view.InterstitialAdWillLogImpression = delegate() {
                DebugPrintf("facebookAd:facebook Interstitial ad logged impression.");
            };
            m_view.InterstitialAdDidClick = delegate() {
                DebugPrintf("facebookAd:facebook Interstitial ad clicked.");
            };
        }//fun.Init

        //显示
        public override void Show(Hashtable args = null) {
            DebugPrintf("facebookAd:facebook InterstitialItem Show called");
            // Cleared before showing, so the ad being shown no longer counts as ready.
            _isLoaded = false;
            m_view.Show();
        }

        //加载
        public override void Load() {
            DebugPrintf("facebookAd:facebook InterstitialItem Load called");
            m_view.LoadAd();
        }

        //INTER 不需要隐藏
        public override void Hide() {
            DebugPrintf("facebookAd:facebook InterstitialItem Hide called");
            // Interstitials have no hide step; FacebookAdvertisement.HideAd never sends the
            // interstitial type here.
            throw new System.NotSupportedException();
        }
        //销毁
        public override void Destroy () {
            m_view.Dispose();
        }
        //调试
        private void DebugPrintf(string str) {
            string prefix = "facebookAd:facebook:";
            // Logs only when AdCtrDebug debugging is on.
            if(AdCtrDebug.IsOpenedDebug()) {
                Debug.Log(prefix+str);
            }
        }

    }//class termi.
}
