/*
 * Supplies the Android AdMob advertisement as a lazily created singleton and reports its SDK
 * version string; all ad handling comes from AdmobAdvertisement.
 */
using System.Text;
using UnityEngine;
using SolneDex.Advertisement;
using SolneDex.Advertisement.Admob;
using SolneDex.Advertisement.Admob.Android;

namespace SolneDex.Advertisement.Admob{
    public class AdmobAndroidAdvertisement : AdmobAdvertisement {
        private const string ANDROID_SDK_VERSION = "4.8.2";

        /// <summary>
        /// Shared instance created by the first GetAdmInstance call.
        /// </summary>
        private static Advertisement mInstance;

        private AndroidJavaObject _plugin;
        //插屏、插页 ID
        private string mPlacementId;

        /// <summary>
        /// Private, so instances come only through GetAdmInstance.
        /// </summary>
        private AdmobAndroidAdvertisement() {
            if(Application.platform != RuntimePlatform.Android) {
                return;
            }
        }
        //获得SDK_VERSION
        private string VersionInfo {
            // Produces unity-/android- followed by ANDROID_SDK_VERSION.
            get {
                StringBuilder builder = new StringBuilder ("unity-");
                return builder.Append ("/android-").Append (ANDROID_SDK_VERSION).ToString ();
            }
        }


        //获得Instance
        public static Advertisement GetAdmInstance() {
            // Later calls return the same object, so Init state is shared by every caller.
            if(mInstance == null) {
                mInstance = new AdmobAndroidAdvertisement();
            }
            return mInstance;
        }

        //获得SdkVersion
        public override string GetSdkVersion() {
            return VersionInfo;
        }

    }//class termi.
}
