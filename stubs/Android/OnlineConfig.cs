// Stand-in for the online config that the Java side fetches (Umeng's online parameters): the JSON object in the
// file that the environment variable BUBBLE_ONLINE_CONFIG names; no file or no variable gives no parameters.
using System.Collections.Generic;
using System.IO;

namespace AndroidJava
{
    internal static class OnlineConfig
    {
        // The whole config as JSON text, or empty.
        internal static string Text()
        {
            string path = System.Environment.GetEnvironmentVariable("BUBBLE_ONLINE_CONFIG");
            return !string.IsNullOrEmpty(path) && File.Exists(path) ? File.ReadAllText(path) : string.Empty;
        }

        // One parameter: a string value as it is, an object or other value as its JSON text; empty if absent.
        internal static string Param(string json, string key)
        {
            Dictionary<string, object> config = ANMiniJSON.Json.Deserialize(json) as Dictionary<string, object>;
            object value;
            if (config == null || !config.TryGetValue(key, out value))
            {
                return string.Empty;
            }
            return value as string ?? ANMiniJSON.Json.Serialize(value);
        }
    }
}
