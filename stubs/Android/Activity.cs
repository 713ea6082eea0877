// Stand-in for android.app.Activity (Android): the player's activity, which is also its application context.
namespace AndroidJava
{
    public class Activity
    {
        public Activity getApplicationContext()
        {
            return this;
        }
    }
}
