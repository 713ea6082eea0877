// Stand-in for GoogleMobileAds.Api.AdSize (Google Mobile Ads Unity plugin): the standard and the smart banner.
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize("320x50");
        public static readonly AdSize SmartBanner = new AdSize("smart");

        private readonly string _name;

        private AdSize(string name)
        {
            _name = name;
        }

        public override string ToString()
        {
            return _name;
        }
    }
}
