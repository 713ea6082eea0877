// Stand-in for com.unity3d.player.UnityPlayer (Unity's Android player): the current activity.
namespace AndroidJava
{
    public class UnityPlayer
    {
        public static readonly Activity currentActivity = new Activity();
    }
}
