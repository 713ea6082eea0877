// Stand-in for the ad library's nativead.AdmNative (Java): a native-ad view, see NativeView.
namespace AndroidJava
{
    public class AdmNative : NativeView
    {
        public AdmNative(Activity activity)
        {
        }
    }
}
