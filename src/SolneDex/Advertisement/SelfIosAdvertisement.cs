/*
 * Declares the iOS in-house ad type, adding no members to its base class.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolneDex.Advertisement {
    public class SelfIosAdvertisement : SelfAdvertisement {
        public SelfIosAdvertisement () {     
        }
    }
}
