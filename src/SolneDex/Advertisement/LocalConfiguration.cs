/*
 * Keeps small pieces of device and install state: the install time and a counter live in
 * PlayerPrefs, while the SDK version, recorded config, app metadata and package checks are static
 * calls into a Java helper class under the ad library's package. SetupInstallTimestamp must run
 * before GetInstallTimestamp returns anything but -1.
 */
using UnityEngine;
using System.Text;


namespace SolneDex.Advertisement {
    public class LocalConfiguration {
        public LocalConfiguration() {}

        public static readonly string INSTALL_TIME_KEY = "install_Time_key";

        public static readonly string DEV_CLASS_NAME = Utils.ADLIB_PKG_NAME +  ".DevConfigInfo";
        public static int GetClientDeviceSDKVersion() {
            AndroidJavaClass jcls_devconfig = new AndroidJavaClass(DEV_CLASS_NAME);
            return jcls_devconfig.CallStatic<int>("getClientDeviceSystemVersion");
        }

        public static long GetInstallTimestamp() {
            // The "-1" default means no time has been recorded yet; SetupInstallTimestamp treats
            // any value at or below zero that way.
            string timeStr = PlayerPrefs.GetString(INSTALL_TIME_KEY, "-1");
            return long.Parse(timeStr);
        }

        public static void SetNgsTimes(int time) {
            PlayerPrefs.SetInt("before", time);
        }

        public static int GetNgsTimes() {
           return PlayerPrefs.GetInt("before", 0);
        }
        public static void SetupInstallTimestamp() {
            long installTime = GetInstallTimestamp();
            // Writes only when no positive time is stored, so the first recorded install time is
            // kept across later calls.
            if (installTime <= 0) {
                long curMillis = Utils.CurrentTimeMillis();
                PlayerPrefs.SetString(INSTALL_TIME_KEY, curMillis.ToString());
            }
        }

        public static bool GooglePlayEnable() {
            return IsInstalledPkg("com.android.vending");
        }

        public static string GetUmengAllParams()
        {
            AndroidJavaClass jcls_devconfig = new AndroidJavaClass(DEV_CLASS_NAME);

            return jcls_devconfig.CallStatic<string>("getRecordedUmengCfg");
        }

        public static string ReadMetaDataFromApp(string key) {
            AndroidJavaClass jcls_devconfig = new AndroidJavaClass(DEV_CLASS_NAME);
            return jcls_devconfig.CallStatic<string>("readMetaDataFromApplication", key);
        }

        public static  bool IsInstalledPkg(string pkg) {
            AndroidJavaClass jcls_devconfig = new AndroidJavaClass(DEV_CLASS_NAME);
            return jcls_devconfig.CallStatic<bool>("IsInstalledPkg", pkg);
        }    
    
    }

}
