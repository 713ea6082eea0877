// Stand-in for the ad library's native-ad views (Java): a view loads at once and logs show and hide.
using UnityEngine;

namespace AndroidJava
{
    public abstract class NativeView
    {
        private string _id;
        private bool _loaded;

        public void create(string id, int nativeType, int color)
        {
            _id = id;
        }

        public void create(string[] ids, int nativeType, int color)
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

        public void show(int w, int h, int x, int y)
        {
            Debug.Log(GetType().Name + ": " + _id + " shown " + w + "x" + h + " at " + x + "," + y);
        }

        public void hide()
        {
            Debug.Log(GetType().Name + ": " + _id + " hidden");
        }

        public void destroy()
        {
            _loaded = false;
        }
    }
}
