/*
 * Forwards custom banner calls to an ICustomBannerClient built at construction. That client
 * creates the Java-side native view with the unit ID, layout type and color before any load or
 * show.
 */
using SolneDex.Advertisement.Admob;
using SolneDex.Advertisement.Admob.Android;


namespace SolneDex.Advertisement.Admob
{
    /// <summary>
    /// Custom banner view.
    /// </summary>
    public class CustomBannerView
    {
        //Custom banner client
        private ICustomBannerClient client;

        public CustomBannerView(string adUnitId, int nativeType, int color)
        {
            // BuildNativeAdClient always returns the Android client, so construction needs the
            // Android Java bridge.
            this.client = BuildNativeAdClient();
            if (this.client != null) {
                this.client.CreateCustomBanner (adUnitId, nativeType ,color);
            }
        }

        public void LoadAd()
        {
            // Every forwarding method does nothing when there is no client.
            if (this.client != null)
            {
                this.client.LoadAd();
            }
        }

        public bool IsLoaded()
        {
            // Without a client this reports false instead of throwing.
            return this.client != null && this.client.IsLoaded();
        }

        public void Hide()
        {
            if (this.client != null)
            {
                this.client.HideCustomBanner();
            }
        }

        public void Show(int w, int h, int x, int y)
        {
            if (this.client != null)
            {
                this.client.ShowCustomBanner(w ,h, x, y);
            }
        }

        public void Destroy(){
            if(this.client != null) {
                this.client.DestroyNativeAdView();
            }
        } 

        private ICustomBannerClient BuildNativeAdClient()
        {
            return new CustomBannerClient();
        }
    }
}
