/*
 * Has the same members as the Admob custom banner contract, but is declared separately in its own
 * namespace.
 */
namespace SolneDex.Advertisement.AudienceNetwork
{
    internal interface ICustomBannerClient
    {
        void CreateCustomBanner(string adUnitId, int nativeType, int color);
        void LoadAd();
        bool IsLoaded();
        void ShowCustomBanner(int w, int h, int x, int y);
        void HideCustomBanner();
        void DestroyNativeAdView();
    }
}
