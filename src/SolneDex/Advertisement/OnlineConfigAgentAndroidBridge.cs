/*
 * Connects C# to the Java online-config agent on Android: a lazily created singleton looks up the
 * application context and the agent instance once, then forwards each call through JNI. Change
 * notices come back through a Java listener proxy that turns the received JSON object into a
 * string and invokes the C# callback held on the bridge.
 */
using System;
using UnityEngine;

namespace SolneDex.Advertisement {
    /// <summary>
    /// Implements the Java listener interface named in the base constructor; Java reaches
    /// onDataReceived by method name, so that name must match.
    /// </summary>
    internal class UmengOnlineConfigureListener : AndroidJavaProxy {
        private OnlineConfigAgentAndroidBridge _bridge;
        public UmengOnlineConfigureListener(OnlineConfigAgentAndroidBridge onlineConfig) : base("com.umeng.onlineconfig.UmengOnlineConfigureListener"){
            _bridge = onlineConfig;
        }

        public void onDataReceived(AndroidJavaObject json) {
            if (json == null){
                AdCtrDebug.Log("get config change json is null", "UnmengOnline");
                return;
            }
            string jsonStr = json.Call<string>("toString");
            // The callback is null after removeOnlineConfigListener, and then the change is
            // dropped.
            if (_bridge.OnOnlineConfigChanged != null) _bridge.OnOnlineConfigChanged(jsonStr);
        } 
    }

    public class OnlineConfigAgentAndroidBridge : IOnlineConfigAgentBridge {
        private static OnlineConfigAgentAndroidBridge _instance;
        private UmengOnlineConfigureListener _configListener;
        private AndroidJavaObject _onlineConfigAgent;
        private AndroidJavaObject _context;

        public Action<String> OnOnlineConfigChanged;

        public static IOnlineConfigAgentBridge getAndroidInstance() {
            if (_instance == null) {
                _instance = new OnlineConfigAgentAndroidBridge();
                // Init runs before the instance is returned, so the forwarding methods use
                // _context and _onlineConfigAgent without null checks.
                _instance.Init();
            }
            return _instance;
        }

        private void Init () {
            AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
            AndroidJavaObject unityActivity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
            _context = unityActivity.Call<AndroidJavaObject> ("getApplicationContext");
            AndroidJavaClass pluginClass = new AndroidJavaClass("com.umeng.onlineconfig.OnlineConfigAgent");
            _onlineConfigAgent = pluginClass.CallStatic <AndroidJavaObject>("getInstance");
            // One proxy is made per bridge and reused by every setOnlineConfigListener call.
            _configListener = new UmengOnlineConfigureListener(this);

        }

        public override void UpdateOnlineConfig() {
            _onlineConfigAgent.Call("updateOnlineConfig",  _context);
        }

        public override void UpdateOnlineConfig(string appKey, string channelId) {
            _onlineConfigAgent.Call("updateOnlineConfig", _context, appKey, channelId);
        }

        public override void SetDebugMode(bool isOpen) {
            _onlineConfigAgent.Call("setDebugMode", isOpen);
        }

        public override string GetConfigParams(string key ) {
            return _onlineConfigAgent.Call<string>("getConfigParams", _context, key );
        }
      

        public override void setOnlineConfigListener(Action<String>paramUmengOnlineConfigureListener) {
            // The callback is stored before the proxy is registered, so data arriving right after
            // registration finds a handler; a later call replaces the earlier callback.
            OnOnlineConfigChanged = paramUmengOnlineConfigureListener;
            _onlineConfigAgent.Call("setOnlineConfigListener", _configListener);
        }

        public override void removeOnlineConfigListener() {
            _onlineConfigAgent.Call("removeOnlineConfigListener");
            OnOnlineConfigChanged = null;
        }

    }
    

}
