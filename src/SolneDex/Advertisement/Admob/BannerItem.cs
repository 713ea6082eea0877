/*
 * Wraps a Google Mobile Ads BannerView as an AdsItem. Init creates a bottom-anchored view for the
 * given unit ID and raises a flag when the SDK reports a load. The other methods forward straight
 * to the view.
 */
using System;
using System.Collections;
using UnityEngine;
using GoogleMobileAds.Api;
using SolneDex.Advertisement.Admob;
using SoldevoUtil;

namespace SolneDex.Advertisement.Admob {
    /// <summary>
    /// BannerItem
    /// </summary>
    public sealed class BannerItem : AdsItem {
        public BannerView m_view;
        
        public BannerItem(){
            
        }
        //初始化
        public override void Init(AdsType t, string id, Advertisement ad){
            base.Init (t, id,ad);
            // UmengOnlineConfig.banner_auto_smart selects a width-adapting smart banner instead of
            // the standard fixed size.
            AdSize adSize = UmengOnlineConfig.banner_auto_smart?AdSize.SmartBanner:AdSize.Banner;
            _isLoaded = false;
            m_view = new BannerView (id, adSize, AdPosition.Bottom);
            // The flag is only raised here; nothing in this class lowers it after Init.
            m_view.OnAdLoaded += (object sender, EventArgs e)=>{
                _isLoaded= true;
            };
        }
        
        //显示
        public override void Show(Hashtable args = null) {
            m_view.Show ();
        }
        
        //加载
        public override void Load() {
            // Requires _ad to be an AdmobAdvertisement, whose createAdRequest builds the request.
            m_view.LoadAd ((_ad as AdmobAdvertisement).createAdRequest());
        }
        
        //隐藏
        public override void Hide() {
            m_view.Hide ();
        }
        //销毁
        public override void Destroy () {
            m_view.Destroy ();
        }
        
    }//class termi.
}
