/*
 * Defines the online-configuration interface as an abstract class whose virtual members do nothing
 * (GetConfigParams returns an empty string), so working calls come only through getInstance, which
 * always hands back the Android bridge.
 */
using System;

using UnityEngine;

namespace SolneDex.Advertisement{
    public abstract class IOnlineConfigAgentBridge {
        public virtual void UpdateOnlineConfig () { } 
        public virtual void UpdateOnlineConfig(string appKey, string channelId) { } 
        public virtual void SetDebugMode(bool isOpen) {  }
        public virtual string GetConfigParams(string key) { return string.Empty; }
        public virtual void setOnlineConfigListener(Action<String> paramUmengOnlineConfigureListener)  { } 
        public virtual void  removeOnlineConfigListener() { }

        public static IOnlineConfigAgentBridge getInstance()
        {
            return OnlineConfigAgentAndroidBridge.getAndroidInstance();
        }
    }
}
