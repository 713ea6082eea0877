// Stand-in for the ad library's nativead.InmobNative (Java): a native-ad view (see NativeView) that also takes
// the activity's pause and resume.
using UnityEngine;

namespace AndroidJava
{
    public class InmobNative : NativeView
    {
        public InmobNative(Activity activity)
        {
        }

        public void onResume()
        {
            Debug.Log("InmobNative: resumed");
        }

        public void onPause()
        {
            Debug.Log("InmobNative: paused");
        }
    }
}
