// Stand-in for the ad library's DevConfigInfo (Java, static): an API level 21 device on which only the packages
// in InstalledPackages are installed (none unless a test adds them); the recorded config is the online config.
using System.Collections.Generic;

namespace AndroidJava
{
    public static class DevConfigInfo
    {
        public static readonly HashSet<string> InstalledPackages = new HashSet<string>();

        public static int getClientDeviceSystemVersion()
        {
            return 21;
        }

        public static string getRecordedUmengCfg()
        {
            return OnlineConfig.Text();
        }

        public static string readMetaDataFromApplication(string key)
        {
            return string.Empty;
        }

        public static bool IsInstalledPkg(string pkg)
        {
            return InstalledPackages.Contains(pkg);
        }
    }
}
