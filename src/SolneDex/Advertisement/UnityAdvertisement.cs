/*
 * Adapts the Unity Ads API to the shared Advertisement base. IsVideoAdAvailable needs the platform
 * to be supported and the fixed "rewardedVideo" placement to be ready. PlayVideoAd shows that
 * placement with HandleShowResult as its callback, and the callback fires the reward and dismiss
 * listeners depending on the outcome.
 */
using UnityEngine;
using System;
using SolneDex.Advertisement;
using UnityEngine.Advertisements;

namespace SolneDex.Advertisement
{
	public abstract class UnityAdvertisement : Advertisement
	{
		protected UnityAdvertisement ()
		{
		}

		public override AdvertisersPlatform.Name advertisersName {
			get {
				return AdvertisersPlatform.Name.unity;
			}
		}

		public override string GetPluginVersion ()
		{
			return PLUGIN_VERSION;
		}

		/// <summary>
		/// Returns the Android singleton whatever platform it runs on.
		/// </summary>
		public static Advertisement GetInstance() 
		{
			return UnityAndroidAdvertisement.GetUnityInstance();
		}

		/// <summary>
		/// This does not start initialization; it only reports whether Unity Ads is already
		/// initialized, and it ignores adMsg.
		/// </summary>
		public override bool Init (AdvertisementManager adMsg)
		{
			return UnityEngine.Advertisements.Advertisement.isInitialized;
		}

		public override void PlayVideoAd (bool isReward)
		{
			// When no ad is ready the call does nothing, and no listener fires.
			if (IsVideoAdAvailable ()) {
				_isReward = isReward;
				ShowOptions options = new ShowOptions();
				options.resultCallback = HandleShowResult;
				UnityEngine.Advertisements.Advertisement.Show (rewardedZoneId, options);
			}
		}

		public override void SetRewardListener (Action rewardListener)
		{
			mRewardListener = rewardListener;
		}

		public override bool IsVideoAdAvailable ()
		{
			bool isSupported = UnityEngine.Advertisements.Advertisement.isSupported;
			bool isReady = UnityEngine.Advertisements.Advertisement.IsReady (rewardedZoneId);
			return isSupported && isReady;
		}

		void HandleShowResult (ShowResult result)
		{
			switch (result) {
			case ShowResult.Finished:
				DebugPrintf ("The ad was successfully shown.");

				// The reward listener runs only for a finished show that was started with isReward
				// true. mOnDismissScreen runs on every finished show, but skipped and failed shows
				// only log.
				if (mRewardListener != null && _isReward) {
					mRewardListener ();
					_isReward = false;
				}
				if (mOnDismissScreen != null) {
					mOnDismissScreen ();
				}

				break;

			case ShowResult.Skipped:
				DebugPrintf ("The ad was skipped before reaching the end.");
				break;

			case ShowResult.Failed:
				DebugPrintf ("The ad failed to be shown.");
				break;
			}
		}

		private void DebugPrintf (string str)
		{
			string tip = this.advertisersName.ToString () + ":";
			Debug.Log (tip + str);
		}

		private const String PLUGIN_VERSION = "0.0.1";
		private const String rewardedZoneId = "rewardedVideo";

		private Action mRewardListener;
		private bool _isReward = false;
	}
}
