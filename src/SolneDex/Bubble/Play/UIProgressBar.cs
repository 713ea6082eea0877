using UnityEngine;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// The score bar with its stars: a star is reached when the score comes to its mark.
    /// </summary>
    public class UIProgressBar : MonoBehaviour
    {
        public int[] starScores = new int[0];

        public int GetNumStarReached()
        {
            int score = GamePlayScene.Instance.scoreManager.Score;
            int stars = 0;
            foreach (int mark in starScores)
            {
                if (score >= mark)
                    stars++;
            }
            return stars;
        }
    }
}
