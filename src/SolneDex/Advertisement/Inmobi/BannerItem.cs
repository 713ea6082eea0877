/*
 * Drives an InMobi banner through a Java object from the ad library package. Init constructs that
 * object with the current Unity activity and creates the banner from the InMobi account ID and
 * placement ID. Every other method is a direct Java call, and readiness is asked of the Java side
 * on each IsLoaded call.
 */
using System.Collections;
using UnityEngine;
using SolneDex.Advertisement;
using SolneDex.Advertisement.Inmobi;

namespace SolneDex.Advertisement.Inmobi {
    /// <summary>
    /// BannerItem
    /// </summary>
    public sealed class BannerItem : AdsItem {
        private AndroidJavaObject mBannerView;
        
        public BannerItem(){
            
        }
        //初始化
        public override void Init(AdsType t, string id, Advertisement ad){
            base.Init (t, id,ad);
            // The Java banner needs the current Activity, read from UnityPlayer's static
            // currentActivity.
            AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
            mBannerView = new AndroidJavaObject(Utils.ADLIB_PKG_NAME + ".banner.InmobiBanner",activity);
            //format = 1 banner. format = 6 custom banner
            string[] idAry = new string[2];
            // The Java create call takes both IDs in one array, with the account ID first.
            idAry [0] = InmobiAdvertisement.GetInmobiAccountId ();
            idAry [1]= id;
            mBannerView.Call ("create",idAry,1);
        }
        
        //显示
        public override void Show(Hashtable args = null) {
            mBannerView.Call ("show");
        }
        
        //加载
        public override void Load() {
            mBannerView.Call ("loadAd");
        }

        public override bool IsLoaded() {
            // Asks Java every time; no C# flag is kept.
            return mBannerView.Call<bool>("isLoaded");
        }

        
        //隐藏
        public override void Hide() {
            mBannerView.Call ("hide");
        }

        //销毁
        public override void Destroy () {
            mBannerView.Call ("destroy");
        }
        
    }//class termi.
}
