// Stand-in for UnityEngine.Application (Unity engine): an Android player that is playing; Quit sends OnApplicationQuit
// through the engine and saves the prefs, as the player does when it quits.
namespace UnityEngine
{
    public static class Application
    {
        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.Android; }
        }

        public static bool isEditor
        {
            get { return false; }
        }

        public static bool isPlaying
        {
            get { return true; }
        }

        public static int targetFrameRate { get; set; } = -1;

        public static void Quit()
        {
            Engine.ApplicationQuit();
            PlayerPrefs.Save();
        }
    }
}
