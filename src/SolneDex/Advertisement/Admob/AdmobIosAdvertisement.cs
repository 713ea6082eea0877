/*
 * Declares an iOS AdMob advertisement that adds nothing to the shared AdmobAdvertisement behavior.
 */
using UnityEngine;
using SolneDex.Advertisement;
using SolneDex.Advertisement.Admob;

namespace SolneDex.Advertisement.Admob {
    /// <summary>
    /// AdmobIosAdvertisement
    /// </summary>
    public class AdmobIosAdvertisement : AdmobAdvertisement {
        public AdmobIosAdvertisement() {
            
        }

    }//class termi.
}
