/*
 * Adapts the AdMob native-style custom banner to AdsItem by forwarding each call to a
 * CustomBannerView created in Init. Show takes its position and size from a Rect in the argument
 * table.
 */
using System.Collections;
using UnityEngine;
using SolneDex.Advertisement;
using SolneDex.Advertisement.Admob;
using SolneDex.Advertisement.Admob.Android;

namespace SolneDex.Advertisement.Admob
{
    /// <summary>
    /// Custom banner item.
    /// </summary>
    public sealed class CustomBannerItem : AdsItem
    {
        public CustomBannerView m_view;

        public CustomBannerItem()
        {
            
        }
        public override void Init(AdsType t, string id, Advertisement ad){
            base.Init(t, id,ad);
            _isLoaded = false;
            // The native layout type comes from shared config, and -1 is passed as the color
            // argument.
            m_view = new CustomBannerView(id, (int)UmengOnlineConfig.nativeType, -1 );
        }
        
        public override void Show(Hashtable args = null) {
            // args must hold a Rect under rc, as ShowGameNativeAd builds it; a null table or a
            // missing key fails at this cast.
            Rect rc = (Rect)args["rc"];
            // Float fields are truncated, so a Rect of width 320.7 shows at 320.
            m_view.Show((int)rc.width, (int)rc.height, (int)rc.x, (int)rc.y);
        }
        
        public override void Load() {
            m_view.LoadAd();
        }
        
        /// <summary>
        /// Readiness comes from the view's client, not from _isLoaded, which stays false.
        /// </summary>
        public override bool IsLoaded() {
            return m_view.IsLoaded();
        }

        public override void Hide() {
            m_view.Hide();
        }
        
        public override void Destroy () {
            m_view.Destroy();
        }
    }
}
