// Stand-in for GoogleMobileAds.Api.AdRequest (Google Mobile Ads Unity plugin): a request with no targeting.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        private AdRequest()
        {
        }

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }
}
