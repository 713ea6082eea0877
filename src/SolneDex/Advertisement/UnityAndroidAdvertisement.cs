/*
 * Lazily built singleton of the Unity Ads wrapper, which reports a fixed version string.
 */
using UnityEngine;
using System;
using System.Text;
using SolneDex.Advertisement;
using UnityEngine.Advertisements;

namespace SolneDex.Advertisement
{
	public class UnityAndroidAdvertisement : UnityAdvertisement
	{
		private UnityAndroidAdvertisement ()
		{
			if (Application.platform != RuntimePlatform.Android) {
						
						return;
				}
		}

		private String VersionInfo {
			get {
				StringBuilder sbVersion = new StringBuilder ("unity-");
				// Produces "unity-/android-0.0.1".
				return sbVersion.Append ("/android-").Append (ANDROID_SDK_VERSION).ToString ();
			}
		}

        // 提供公开的接口用来获取UnityAndroidAdvertisement实例
        public static Advertisement GetUnityInstance ()
        {
            // The first call creates the instance, and later calls return that same object.
            if(mInstance == null)
			{
				mInstance = new UnityAndroidAdvertisement();
			}
			return mInstance;
        }

        public override string GetSdkVersion ()
        {
			return VersionInfo;
		}

		private const String ANDROID_SDK_VERSION = "0.0.1";	
		private static Advertisement mInstance;
	}
}
