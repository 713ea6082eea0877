// Stand-in for UnityEngine.Advertisements.Advertisement (Unity Ads): initialized by the engine's ads service,
// a rewarded video is always ready; a shown video is logged and reports Finished on the next frame.
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool isInitialized
        {
            get { return true; }
        }

        public static bool isSupported
        {
            get { return Application.platform == RuntimePlatform.Android; }
        }

        public static bool IsReady(string placementId)
        {
            return true;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("UnityAds: video " + placementId + " shown");
            NextFrame.Post(() => showOptions.resultCallback?.Invoke(ShowResult.Finished));
        }
    }
}
