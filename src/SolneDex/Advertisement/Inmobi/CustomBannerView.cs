/*
 * Forwards InMobi custom banner calls, including resume and pause, to an ICustomBannerClient built
 * at construction. That client immediately creates the Java native view for the unit ID, layout
 * type and color.
 */
using SolneDex.Advertisement.Inmobi;
using SolneDex.Advertisement.Inmobi.Android;


namespace SolneDex.Advertisement.Inmobi
{
    /// <summary>
    /// Custom banner view.
    /// </summary>
    public class CustomBannerView
    {
        //客户端
        private ICustomBannerClient client;
        //构建
        public CustomBannerView(string adUnitId, int nativeType, int color) {
            // BuildNativeAdClient always returns the Android client, so this needs the Android
            // Java bridge.
            this.client = BuildNativeAdClient();
            if (this.client != null) {
                this.client.CreateCustomBanner (adUnitId, nativeType ,color);
            }
        }

        //加载
        public void LoadAd() {
            // Each forwarding method does nothing when there is no client.
            if (this.client != null) {
                this.client.LoadAd();
            }
        }
        //isLoaded
        public bool IsLoaded() {
            // Reports false when there is no client.
            return this.client != null && this.client.IsLoaded();
        }
        //hidd
        public void Hide() {
            if (this.client != null) {
                this.client.HideCustomBanner();
            }
        }
        //show
        public void Show(int w, int h, int x, int y) {
            if (this.client != null) {
                this.client.ShowCustomBanner(w ,h, x, y);
            }
        }
        //onResume
        public void OnResume() {
            // Resume and pause are passed on to the Java view's onResume and onPause.
            if (this.client != null) {
                this.client.OnResume();
            }
        }
        //OnPause
        public void OnPause() {
            if (this.client != null) {
                this.client.OnPause();
            }
        }
        //destroy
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
