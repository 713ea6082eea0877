// Stand-in for UnityEngine.Application (Unity engine): an Android player with a network, in the system's language.
namespace UnityEngine
{
    public static class Application
    {
        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.Android; }
        }

        public static NetworkReachability internetReachability
        {
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        // The language of the process's UI culture.
        public static SystemLanguage systemLanguage
        {
            get
            {
                string name = System.Globalization.CultureInfo.CurrentUICulture.Name;
                if (name == "zh-TW" || name == "zh-HK" || name.StartsWith("zh-Hant"))
                    return SystemLanguage.ChineseTraditional;
                if (name.StartsWith("zh"))
                    return SystemLanguage.ChineseSimplified;
                return name.StartsWith("en") ? SystemLanguage.English : SystemLanguage.Unknown;
            }
        }
    }
}
