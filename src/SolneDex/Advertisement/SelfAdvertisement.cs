/*
 * Fixes the platform name to self and the plugin version for in-house ads; GetInstance always
 * returns the Android implementation, whatever the runtime platform.
 */
using UnityEngine;

namespace SolneDex.Advertisement
{
	public abstract class SelfAdvertisement : Advertisement {
		const string PLUGIN_VERSION = "0.0.1";
		protected SelfAdvertisement() {
        
		}

		public override AdvertisersPlatform.Name advertisersName {
			get {
				return AdvertisersPlatform.Name.self;
			}
		}

		public override string GetPluginVersion() {
			return SelfAdvertisement.PLUGIN_VERSION;
		}


		public static Advertisement GetInstance()  
		{
			return SelfAndroidAdvertisement.GetSelfInstance();
		}
	}
    
}
