/*
 * Declares an iOS Audience Network advertisement that adds nothing to the shared base.
 */
namespace SolneDex.Advertisement.AudienceNetwork {
    public class FacebookIosAdvertisement : FacebookAdvertisement {
        
        public FacebookIosAdvertisement() {
            
        }
    
    }//class termi.
}
