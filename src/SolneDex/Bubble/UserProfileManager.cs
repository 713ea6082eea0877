namespace SolneDex.Bubble
{
    /// <summary>
    /// Holds the player's profile, read from PlayerPrefs when it is first asked for.
    /// </summary>
    public class UserProfileManager : SystemService
    {
        private PlayerProfile _player;

        public static UserProfileManager Instance
        {
            get { return SingletonMonoBehavior<UserProfileManager>.Instance; }
        }

        public PlayerProfile GetPlayer()
        {
            return _player ?? (_player = new PlayerProfile());
        }
    }
}
