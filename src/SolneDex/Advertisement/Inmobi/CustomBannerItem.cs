/*
 * Adapts the InMobi custom banner to AdsItem by forwarding calls to a CustomBannerView built in
 * Init, and adds resume and pause calls for the Java view. Show reads the display rectangle from
 * the rc entry of the argument table.
 */
using System.Collections;
using UnityEngine;
using SolneDex.Advertisement;
using SolneDex.Advertisement.Inmobi.Android;

namespace SolneDex.Advertisement.Inmobi
{
    public sealed class CustomBannerItem : AdsItem
    {
        public CustomBannerView m_view;
        
        public CustomBannerItem()
        {
            
        }
        public override void Init(AdsType t, string id, Advertisement ad){
            base.Init(t, id,ad);
            _isLoaded = false;
            m_view = new CustomBannerView(id, (int)UmengOnlineConfig.nativeType, -1 );
        }
        
        public override void Show(Hashtable args = null) {
            // args must hold a Rect under rc; a null table or a missing key fails at this cast.
            Rect rc = (Rect)args["rc"];
            // Float values are truncated to int, so 100.9 becomes 100.
            m_view.Show((int)rc.width, (int)rc.height, (int)rc.x, (int)rc.y);
        }
        
        public override void Load() {
            m_view.LoadAd();
        }
        
        public override bool IsLoaded() {
            return m_view.IsLoaded();
        }
        
        public override void Hide() {
            m_view.Hide();
        }

        //onresume
        public void OnResume() {
            // m_view exists only after Init, so before that resume and pause do nothing.
            if(m_view!=null) {
                m_view.OnResume ();
            }
        }
        //onPause
        public void OnPause() {
            if(m_view!=null) {
                m_view.OnPause();
            }
        }

        
        public override void Destroy () {
            m_view.Destroy();
        }
    }
}
