/*
 * Adds an Android variant of the Facebook platform, created lazily through GetFbInstance, that
 * reports a version string built from a fixed SDK version.
 */
namespace SolneDex.Advertisement.AudienceNetwork
{
    using SolneDex.Advertisement;
    using SolneDex.Advertisement.AudienceNetwork.Android;
    using System.Text;
    using UnityEngine;

    public class FacebookAndroidAdvertisement : FacebookAdvertisement
    {
        private FacebookAndroidAdvertisement()
        {
            if (Application.platform != RuntimePlatform.Android)
            {
                return;
            }
        }

        private string VersionInfo
        {
            get
            {
                StringBuilder sb = new StringBuilder("unity-");
                // Produces "unity-/android-4.8.2" from the fixed constant.
                return sb.Append("/android-").Append(ANDROID_SDK_VERSION).ToString();

            }
        }

        /// <summary>
        /// Creates the instance on the first call and returns the same stored object afterwards;
        /// the constructor is private, so this is the only way to get one.
        /// </summary>
        public static Advertisement GetFbInstance()
        {
            if (mInstance == null)
            {
                mInstance = new FacebookAndroidAdvertisement();
            }

            return mInstance;
        }

        public override string GetSdkVersion()
        {
            return VersionInfo;
        }


        private const string ANDROID_SDK_VERSION = "4.8.2";
        private static Advertisement mInstance;
        private AndroidJavaObject _plugin;
        private string mPlacementId;
    }
}
