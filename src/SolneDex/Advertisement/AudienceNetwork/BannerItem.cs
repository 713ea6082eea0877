/*
 * Wraps an Audience Network AdView of size BANNER_HEIGHT_50 for the Facebook platform. Init
 * creates the view, attaches the platform's ad handler and wires callbacks that keep _isLoaded
 * current, so Init must run before Show, Load, Hide or Destroy; those methods forward straight to
 * the view.
 */
using System.Collections;
using AudienceNetwork;

namespace SolneDex.Advertisement.AudienceNetwork
{
    public sealed class BannerItem : AdsItem
    {
        public AdView m_view;
        
        public override void Init(AdsType t, string id, Advertisement ad)
        {
            base.Init(t, id, ad);

            DebugPrintf("facebookAd:facebook BannerItem init id is=" + id);
            
            _isLoaded = false;

            m_view = new AdView(id, AdSize.BANNER_HEIGHT_50);
            // ad must be a FacebookAdvertisement; otherwise the as cast gives null and the
            // GetAdHander call throws a NullReferenceException.
            FacebookAdvertisement facebook = ad as FacebookAdvertisement;
            AdHandler handler = facebook.GetAdHander();
            m_view.RegisterHandler(handler);

            // Only these two callbacks change _isLoaded: success sets it true, failure sets it
            // false, and it stays false until a load finishes.
            m_view.AdViewDidLoad = () =>
            {
                DebugPrintf("facebookAd:facebook Ad view loaded.");
                _isLoaded = true;
            };
            m_view.AdViewDidFailWithError = (error) =>
            {
                DebugPrintf("facebookAd:facebook Ad view failed to load with error: " + error);
                _isLoaded = false;
            };
            m_view.AdViewWillLogImpression = () => DebugPrintf("facebookAd:facebook Ad view logged impression.");
            m_view.AdViewDidClick = () => DebugPrintf("facebookAd:facebook Ad view clicked.");

        }

        public override void Show(Hashtable args = null)
        {
            DebugPrintf("facebookAd:facebook BannerItem Show called");

            m_view.Show (false);
        }
        
        public override void Load()
        {
            DebugPrintf("facebookAd:facebook BannerItem Load called");
            m_view.LoadAd();
        }

        public override void Hide()
        {
            DebugPrintf("facebookAd:facebook BannerItem Hide called");
            m_view.Hide();
        }

        public override void Destroy()
        {
            m_view.Dispose();
        }

        /// <summary>
        /// Prints only while AdCtrDebug debugging is on.
        /// </summary>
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
