// Stand-in for the ad library's video.VungleVideo (Java, over the Vungle SDK): a video is playable once init has
// been given an app id; a played video is logged and tells its listener on the next frame that it ran to the end.
using UnityEngine;

namespace AndroidJava
{
    public class VungleVideo
    {
        private string _appId;
        private AndroidJavaProxy _listener;

        public VungleVideo(Activity activity)
        {
        }

        public void init(string appId, AndroidJavaProxy listener)
        {
            _appId = appId;
            _listener = listener;
        }

        public bool isAdPlayable()
        {
            return !string.IsNullOrEmpty(_appId);
        }

        public void playAd()
        {
            Debug.Log("VungleVideo: " + _appId + " shown");
            NextFrame.Post(() => _listener?.Invoke("onAdEnd", new object[] { true }));
        }
    }
}
