using UnityEngine;

namespace SolneDex.Bubble
{
    /// <summary>
    /// The game's bridge to the games service's leaderboards. No games service is in the game's files,
    /// so the request is logged and nothing opens.
    /// </summary>
    public static class AN_LeaderboardsProxy
    {
        public static void showLeaderboardsRequested()
        {
            Debug.Log("Leaderboards: no games service, nothing to show");
        }
    }
}
