using System;
using System.IO;
using SolneDex.Advertisement;
using UnityEngine;

namespace SolneDex.Bubble.Tests
{
    public abstract partial class World
    {
        // The online config: a temp file with this JSON (written with ' for "), named by BUBBLE_ONLINE_CONFIG.
        protected static void OnlineConfig(string json)
        {
            string path = Path.Combine(Path.GetTempPath(), "bubble-online-config-" + Environment.ProcessId + ".json");
            File.WriteAllText(path, json.Replace('\'', '"'));
            Environment.SetEnvironmentVariable("BUBBLE_ONLINE_CONFIG", path);
        }

        // The ad service set up as the start does, with the given online config. The config's
        // switches are statics, so those an earlier test may have set go back to their defaults; the
        // region is not China whatever the machine's language.
        protected static AdvertisementManager StartAds(string json)
        {
            System.Globalization.CultureInfo.CurrentUICulture = System.Globalization.CultureInfo.InvariantCulture;
            UmengOnlineConfig.cn_b_set = UmengOnlineConfig.cn_ngs_set = "0";
            UmengOnlineConfig.isSelfBannerOpen = false;
            OnlineConfig(json);
            var ads = Make<AdvertisementManager>();
            ads.OnFinishSetup();
            return ads;
        }

        protected static int Count(string log, string part)
        {
            int n = 0;
            for (int i = log.IndexOf(part); i >= 0; i = log.IndexOf(part, i + part.Length)) n++;
            return n;
        }
    }
}
