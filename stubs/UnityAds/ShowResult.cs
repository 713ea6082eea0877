// Stand-in for UnityEngine.Advertisements.ShowResult (Unity Ads).
namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }
}
