// Stand-in for the ad library's banner.FbNative (Java): a native-ad view, see NativeView.
namespace AndroidJava
{
    public class FbNative : NativeView
    {
        public FbNative(Activity activity)
        {
        }
    }
}
