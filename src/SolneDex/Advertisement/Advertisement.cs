/*
 * Defines the common surface for every ad network: a static factory maps an
 * AdvertisersPlatform.Name to that network's object, and virtual methods for setup, lifecycle,
 * interstitial, video, banner and readiness calls default to doing nothing or reporting false or
 * empty. AdvertisementManager reaches platforms only through Instance, calling Init, OnPause,
 * OnResume and OnDestroy, so a network supports a feature only by overriding the matching method.
 * AdListener is a separate base whose callbacks are all empty.
 */
using System;
using UnityEngine;
using SolneDex.Advertisement.Admob;
using SolneDex.Advertisement.Inmobi;
using SolneDex.Advertisement.AudienceNetwork;


namespace SolneDex.Advertisement
{
    /// <summary>
    /// Callback base with empty virtual methods, so a listener overrides only the events it
    /// handles.
    /// </summary>
    public abstract class AdListener
    {
        protected AdListener()
        {

        }

        public virtual void OnReceiveAd(Advertisement ad)
        {
        }

        public virtual void OnFailedToReceiveAd(Advertisement ad)
        {
        }

        public virtual void OnDismissScreen(Advertisement ad)
        {
        }
    }

    public abstract class Advertisement
    {
        /// <summary>
        /// Set by SetAdListener; nothing in this class invokes it, so a dismiss callback runs only
        /// if a subclass reads this field.
        /// </summary>
        protected System.Action mOnDismissScreen;
        private static string TAG = "Advertisement";

        #region property
        public virtual AdvertisersPlatform.Name advertisersName
        {
            get
            {
                return AdvertisersPlatform.Name.None;
            }
        }
        #endregion

        #region public api

        /// <summary>
        /// Maps a network name to its object through that class's GetInstance; any name without a
        /// case, such as mq, gdtmobAdv, chartboost, mobilecore or None, logs a warning and returns
        /// null.
        /// </summary>
        public static Advertisement Instance(AdvertisersPlatform.Name name)
        {
            Advertisement ad = null;

            switch (name)
            {
                case AdvertisersPlatform.Name.unity:
                    ad = UnityAdvertisement.GetInstance();
                    break;

                case AdvertisersPlatform.Name.vungle:
                    ad = VungleAdvertisement.GetInstance();
                    break;

                case AdvertisersPlatform.Name.admob:
                    ad = AdmobAdvertisement.GetInstance();
                    break;

                case AdvertisersPlatform.Name.facebook:
                    ad = FacebookAdvertisement.GetInstance();
                    break;

                case AdvertisersPlatform.Name.self:
                    ad = SelfAdvertisement.GetInstance();
                    break;

                case AdvertisersPlatform.Name.inmobi:
                    ad = InmobiAdvertisement.GetInstance();
                    break;

                default:
                    Debug.LogWarning("Advertisement name unkown " + name);
                    break;
            }

            return ad;
        }

        /// <summary>
        /// Returns false by default; AdvertisementManager.InitAdv logs a warning for each platform
        /// whose Init returns false.
        /// </summary>
        public virtual bool Init(AdvertisementManager adMsg)
        {
            return false;
        }

        public virtual string GetPluginVersion()
        {
            return string.Empty;
        }

        public virtual string GetSdkVersion()
        {
            return string.Empty;
        }

        /// <summary>
        /// Replaces any earlier callback; passing null clears it.
        /// </summary>
        public void SetAdListener(Action onDismissScreen)
        {
            mOnDismissScreen = onDismissScreen;
        }

        #region sdk׼    

        public virtual void OnPause()
        {
        }

        public virtual void OnResume()
        {

        }

        public virtual void OnDestroy()
        {
        }

        public virtual bool IsSoundEnabled()
        {
            return false;
        }

        public virtual void SetSoundEnabled(bool isEnabled)
        {
        }

        public virtual void SetAdOrientation(int orientation)
        {
        }

        public virtual void SetLogLevel(int level)
        {

        }
        #endregion

        #region ​

        public virtual void ShowGameAd()
        {
        }

        public virtual void ShowGameNativeAd(int w, int h, int x, int y)
        {

        }

        public virtual bool CanShowMoreGame()
        {
            return false;
        }

        #endregion

        #region 
        public virtual void PlayVideoAd(bool isReward)
        {
        }

        public virtual bool IsVideoAdAvailable()
        {
            return false;
        }
        #endregion

        #region    
        public virtual void ShowBanner()
        {
        }

        public virtual void HideAd(AdsType type)
        {
        }

        public virtual void SetRewardListener(Action rewardListener)
        {

        }
        #endregion



        public virtual void LoopEvent()
        {
        }

        #region   

        /// <summary>
        /// Defaults to false for every AdsType until a network overrides it.
        /// </summary>
        public virtual bool IsReady(AdsType type)
        {
            return false;
        }

        public virtual void LoadAd(AdsType type)
        {

        }
        #endregion
        #endregion

        /// <summary>
        /// Prints "Advertisement:=&gt;" plus the message, only while AdCtrDebug debugging is on.
        /// </summary>
        public static void Log(String msg)
        {
            if (AdCtrDebug.IsOpenedDebug())
            {
                Debug.Log(TAG + ":=>" + msg);
            }
        }
    }
}
