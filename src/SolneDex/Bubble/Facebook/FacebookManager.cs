using UnityEngine;

namespace SolneDex.Bubble.Facebook
{
    /// <summary>
    /// Facebook sign-in, friends' scores and score submission. No Facebook SDK is in the game's files,
    /// so no one ever signs in: the scores are not loaded and a score is not submitted.
    /// </summary>
    public class FacebookManager : SystemService
    {
        public static FacebookManager Instance
        {
            get { return SingletonMonoBehavior<FacebookManager>.Instance; }
        }

        public bool IsLoggedIn
        {
            get { return false; }
        }

        public void LoadAppScores()
        {
            Debug.Log("Facebook: not signed in, no app scores to load");
        }

        /// <summary>
        /// Submits the player's score, the last level unlocked.
        /// </summary>
        public void SubmitScore(int score)
        {
            Debug.Log("Facebook: not signed in, score " + score + " not submitted");
        }
    }
}
