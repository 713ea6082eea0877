// Stand-in for the ad library's AdvSDK (Java, static): the online parameters come from the online config file;
// the rate, exit-dialog, icon and house-ad calls are logged, and the house ads answer not ready.
using UnityEngine;

namespace AndroidJava
{
    public static class AdvSDK
    {
        public static string getUmengParams(string key)
        {
            return OnlineConfig.Param(OnlineConfig.Text(), key);
        }

        public static void showRate()
        {
            Debug.Log("AdvSDK: showRate");
        }

        public static void allowShowExitDialog(bool allow)
        {
            Debug.Log("AdvSDK: allowShowExitDialog " + allow);
        }

        public static void IconAdClicked(string pkg)
        {
            Debug.Log("AdvSDK: IconAdClicked " + pkg);
        }

        public static void showGameAd(bool force)
        {
            Debug.Log("AdvSDK: showGameAd " + force);
        }

        public static void showBanner()
        {
            Debug.Log("AdvSDK: showBanner");
        }

        public static void hidBanner()
        {
            Debug.Log("AdvSDK: hidBanner");
        }

        public static bool isReadySelfBanner()
        {
            return false;
        }

        public static bool isReadyGameAd()
        {
            return false;
        }

        public static void loadGameAd()
        {
            Debug.Log("AdvSDK: loadGameAd");
        }

        public static void loadSelfBannerAd()
        {
            Debug.Log("AdvSDK: loadSelfBannerAd");
        }
    }
}
