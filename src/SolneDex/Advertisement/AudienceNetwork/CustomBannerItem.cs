/*
 * Shows a custom native banner through CustomBannerView, created in Init from the current
 * UmengOnlineConfig.nativeType with color -1. Unlike BannerItem it asks the view for its loaded
 * state on every IsLoaded call instead of keeping _isLoaded.
 */
using System.Collections;
using AudienceNetwork;
using UnityEngine;

namespace SolneDex.Advertisement.AudienceNetwork
{
    public sealed class CustomBannerItem : AdsItem
    {
        public CustomBannerView m_view;

        public override void Init(AdsType t, string id, Advertisement ad)
        {
            base.Init(t, id, ad);

            DebugPrintf("facebookAd:facebook CustomBannerItem ad init id is=" + id);

            _isLoaded = false;
            // nativeType is read here, so a later SetNativeAdType does not change this view.
            m_view = new CustomBannerView(id, (int)UmengOnlineConfig.nativeType, -1);
        }

        public override void Show(Hashtable args = null)
        {
            DebugPrintf("facebookAd:facebook CustomBannerItem Show called");
            // args must hold a Rect under "rc"; null args or a missing key throws. Its float
            // fields are truncated to int, so x 10.7 becomes 10.
            Rect rect = (Rect)args["rc"];
            m_view.Show((int)rect.width, (int)rect.height, (int)rect.x, (int)rect.y);
        }

        public override void Load()
        {
            DebugPrintf("facebookAd:facebook CustomBannerItem Load called");
            m_view.LoadAd();
        }

        public override bool IsLoaded()
        {
            bool loaded = m_view.IsLoaded();
            DebugPrintf("facebookAd:facebook CustomBannerItem Load is loaded=" + loaded);
            return loaded;
        }

        public override void Hide()
        {
            bool loaded = m_view.IsLoaded();
            DebugPrintf("facebookAd:facebook CustomBannerItem Hide");
            m_view.Hide();
        }

        public override void Destroy()
        {
            m_view.Destroy();
        }

        private void DebugPrintf(string str)
        {
            string flag = "facebookAd" + ":facebook:";
            if (AdCtrDebug.IsOpenedDebug())
            {
                UnityEngine.Debug.Log(flag + str);
            }
        }
    }
}
