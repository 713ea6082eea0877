// Stand-in for the ad library's banner.InmobiBanner (Java): a banner that loads at once and logs show and hide.
using UnityEngine;

namespace AndroidJava
{
    public class InmobiBanner
    {
        private string _id;
        private bool _loaded;

        public InmobiBanner(Activity activity)
        {
        }

        public void create(string[] ids, int count)
        {
            _id = string.Join(",", ids);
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
            Debug.Log("InmobiBanner: " + _id + " shown");
        }

        public void hide()
        {
            Debug.Log("InmobiBanner: " + _id + " hidden");
        }

        public void destroy()
        {
            _loaded = false;
        }
    }
}
