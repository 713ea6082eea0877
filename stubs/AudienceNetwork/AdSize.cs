// Stand-in for AudienceNetwork.AdSize (Facebook Audience Network Unity SDK).
namespace AudienceNetwork
{
    public enum AdSize
    {
        BANNER_HEIGHT_50
    }
}
