/*
 * Wraps the Google Mobile Ads InterstitialAd as an AdsItem and tracks readiness with a flag that
 * the SDK's loaded event raises and Show clears.
 */
using System;
using System.Collections;
using UnityEngine;
using GoogleMobileAds.Api;
using SolneDex.Advertisement;

namespace SolneDex.Advertisement.Admob {
    /// <summary>
    /// InterstitialItem
    /// </summary>
    public sealed class InterstitialItem : AdsItem {
        public InterstitialAd m_view;
        
        public InterstitialItem(){
 
        }

        //初始化
        public override void Init(AdsType t, string id, Advertisement ad){
            base.Init(t, id,ad);
            _isLoaded = false;
            // The owner's failure and close handlers are attached to m_view by the caller after
            // Init.
            m_view = new InterstitialAd (id);
            m_view.OnAdLoaded += (object sender, EventArgs e) => {
                _isLoaded = true;
            };
        }
        
        //显示ad
        public override void Show(Hashtable args = null) {
            // Cleared before showing, so one loaded ad is reported ready only once.
            _isLoaded = false;
            m_view.Show ();
        }
        
        //加载ad
        public override void Load() {
            // Same request path as BannerItem, through the owner's createAdRequest.
            m_view.LoadAd((_ad as AdmobAdvertisement).createAdRequest());
        }

        //销毁
        public override void Destroy () {
            m_view.Destroy ();
        }

    }//class termi.
}
