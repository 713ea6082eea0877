/*
 * Custom banner contract with the same six members as the Admob and Audience Network ones, plus
 * OnResume and OnPause.
 */
namespace SolneDex.Advertisement.Inmobi
{
    internal interface ICustomBannerClient
    {
        void CreateCustomBanner(string adUnitId, int nativeType, int color);
        void LoadAd();
        bool IsLoaded();
        void ShowCustomBanner(int w, int h, int x, int y);
        void HideCustomBanner();
        void DestroyNativeAdView();
        void OnResume();
        void OnPause();
    }
}
