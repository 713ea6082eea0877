/*
 * Declares an iOS InMobi advertisement that adds nothing to InmobiAdvertisement.
 */
using SolneDex.Advertisement;
using SolneDex.Advertisement.Inmobi;

namespace SolneDex.Advertisement.Inmobi {
    public class InmobiIosAdvertisement : InmobiAdvertisement {
        
        public InmobiIosAdvertisement() {
            
        }
        
    }//class termi.
}
