// Stand-in for UnityEngine.Application (Unity engine): an Android player.
namespace UnityEngine
{
    public static class Application
    {
        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.Android; }
        }
    }
}
