/*
 * Internal contract for a custom banner: create, load, check readiness, show at a size and
 * position, hide and destroy.
 */
namespace SolneDex.Advertisement.Admob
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
