// Stand-in for the ad library's fullAd.FullImAd (Java): an Inmobi interstitial that loads at once; a shown ad is
// logged, is no longer loaded, and tells its DismissScreenListener on the next frame.
using UnityEngine;

namespace AndroidJava
{
    public class FullImAd
    {
        private string _id;
        private bool _loaded;
        private AndroidJavaProxy _listener;

        public FullImAd(Activity activity)
        {
        }

        public void create(string[] ids, AndroidJavaProxy listener)
        {
            _id = string.Join(",", ids);
            _listener = listener;
        }

        public void loadAd()
        {
            _loaded = true;
        }

        public bool isLoaded()
        {
            return _loaded;
        }

        public void show()
        {
            Debug.Log("FullImAd: " + _id + " shown");
            _loaded = false;
            NextFrame.Post(() => _listener?.Invoke("onDismisscreen", new object[0]));
        }
    }
}
