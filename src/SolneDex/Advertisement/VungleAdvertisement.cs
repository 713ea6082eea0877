using UnityEngine;
using System;

namespace SolneDex.Advertisement
{
	/// <summary>
	/// Vungle video ads, through the ad library's Java VungleVideo. The reward listener runs when a
	/// rewarded play ends completed, then the dismiss listener.
	/// </summary>
	public class VungleAdvertisement : Advertisement
	{
		/// <summary>
		/// Implements the Java VideoEndListener. Java calls onAdEnd by name when a video closes.
		/// </summary>
		internal class VideoEndListenerProxy : AndroidJavaProxy
		{
			private VungleAdvertisement mAd;

			public VideoEndListenerProxy (VungleAdvertisement ad) : base(Utils.ADLIB_PKG_NAME + ".VideoEndListener")
			{
				mAd = ad;
			}

			void onAdEnd (bool wasCompleted)
			{
				mAd.HandleAdEnd (wasCompleted);
			}
		}

		private VungleAdvertisement ()
		{
		}

		public override AdvertisersPlatform.Name advertisersName {
			get {
				return AdvertisersPlatform.Name.vungle;
			}
		}

		public static Advertisement GetInstance ()
		{
			if (mInstance == null) {
				mInstance = new VungleAdvertisement ();
			}
			return mInstance;
		}

		/// <summary>
		/// Creates the Java video with the app id from the remote config (VUNGLE_ID), so the online
		/// values must be read before.
		/// </summary>
		public override bool Init (AdvertisementManager adMsg)
		{
			string appId = UmengOnlineConfig.VUNGLE_ID;
			if (String.IsNullOrEmpty (appId)) {
				AdCtrDebug.Log ("get vungle app id fail!,use def Id!", AdCtrDebug.AD_DEBUG);
				appId = "YOUR_VUNGLE_APP_ID";
			}
			AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
			mVideo = new AndroidJavaObject (Utils.ADLIB_PKG_NAME + ".video.VungleVideo", activity);
			mVideo.Call ("init", appId, new VideoEndListenerProxy (this));
			return true;
		}

		public override void PlayVideoAd (bool isReward)
		{
			// When no video is playable, nothing is shown and no callback runs.
			if (IsVideoAdAvailable ()) {
				_isReward = isReward;
				mVideo.Call ("playAd");
			}
		}

		public override bool IsVideoAdAvailable ()
		{
			return mVideo != null && mVideo.Call<bool> ("isAdPlayable");
		}

		public override void SetRewardListener (Action rewardListener)
		{
			mRewardListener = rewardListener;
		}

		private void HandleAdEnd (bool wasCompleted)
		{
			// The reward is granted once, for a rewarded play that ran to the end.
			if (wasCompleted && _isReward && mRewardListener != null) {
				mRewardListener ();
			}
			_isReward = false;
			if (mOnDismissScreen != null) {
				mOnDismissScreen ();
			}
		}

		private static Advertisement mInstance;
		private AndroidJavaObject mVideo;
		private Action mRewardListener;
		private bool _isReward = false;
	}
}
