// Stand-in for the Java side of the Android player (the game's ad library, Umeng, UnityPlayer): registers each
// replacement under its Java class name with the AndroidJavaObject bridge.
using System.Runtime.CompilerServices;
using UnityEngine;

namespace AndroidJava
{
    internal static class JavaClasses
    {
        // The ad library's Java package.
        internal const string ADLIB = "com.solnedex.adlib";

        [ModuleInitializer]
        internal static void Register()
        {
            AndroidJavaObject.Register("com.unity3d.player.UnityPlayer", typeof(UnityPlayer));
            AndroidJavaObject.Register("android.app.Activity", typeof(Activity));
            AndroidJavaObject.Register("org.json.JSONObject", typeof(JSONObject));
            AndroidJavaObject.Register("com.umeng.onlineconfig.OnlineConfigAgent", typeof(OnlineConfigAgent));
            AndroidJavaObject.Register(ADLIB + ".AdvSDK", typeof(AdvSDK));
            AndroidJavaObject.Register(ADLIB + ".DevConfigInfo", typeof(DevConfigInfo));
            AndroidJavaObject.Register(ADLIB + ".nativead.AdmNative", typeof(AdmNative));
            AndroidJavaObject.Register(ADLIB + ".banner.FbNative", typeof(FbNative));
            AndroidJavaObject.Register(ADLIB + ".nativead.InmobNative", typeof(InmobNative));
            AndroidJavaObject.Register(ADLIB + ".banner.InmobiBanner", typeof(InmobiBanner));
            AndroidJavaObject.Register(ADLIB + ".fullAd.FullImAd", typeof(FullImAd));
            AndroidJavaObject.Register(ADLIB + ".video.VungleVideo", typeof(VungleVideo));
            Engine.ResetWorld += DevConfigInfo.InstalledPackages.Clear;
        }
    }
}
