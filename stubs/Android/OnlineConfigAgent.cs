// Stand-in for com.umeng.onlineconfig.OnlineConfigAgent (Umeng online config, Java): an update reads the online
// config file and hands it, on the next frame, to the listener as a JSONObject; parameters come from the last update.
using UnityEngine;

namespace AndroidJava
{
    public class OnlineConfigAgent
    {
        private static readonly OnlineConfigAgent s_instance = new OnlineConfigAgent();

        private string _config = string.Empty;
        private AndroidJavaProxy _listener;

        public static OnlineConfigAgent getInstance()
        {
            return s_instance;
        }

        public void updateOnlineConfig(Activity context)
        {
            Debug.Log("OnlineConfigAgent: update");
            _config = OnlineConfig.Text();
            string config = _config;
            AndroidJavaProxy listener = _listener;
            if (listener != null && config.Length > 0)
            {
                NextFrame.Post(() => listener.Invoke("onDataReceived", new object[] { new JSONObject(config) }));
            }
        }

        public void updateOnlineConfig(Activity context, string appKey, string channelId)
        {
            updateOnlineConfig(context);
        }

        public void setDebugMode(bool debug)
        {
            Debug.Log("OnlineConfigAgent: debug " + debug);
        }

        public string getConfigParams(Activity context, string key)
        {
            return OnlineConfig.Param(_config, key);
        }

        public void setOnlineConfigListener(AndroidJavaProxy listener)
        {
            _listener = listener;
        }

        public void removeOnlineConfigListener()
        {
            _listener = null;
        }
    }
}
