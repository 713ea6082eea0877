using SolneDex.Bubble.Widget;
using UnityEngine;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// The score bar with its stars: a star is reached when the score comes to its mark, and a star
    /// then flies from the score display to it and lights it.
    /// </summary>
    public class UIProgressBar : MonoBehaviour
    {
        public int[] starScores = new int[0];
        public StarProgressBarStar[] barStars = new StarProgressBarStar[0];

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

        void Update()
        {
            var scene = GamePlayScene.Instance;
            int reached = GetNumStarReached();
            for (int i = 0; i < barStars.Length; i++)
            {
                var star = barStars[i];
                if (star.m_isReached == i < reached)
                    continue;
                star.SetReached(i < reached);
                if (!star.m_isReached)
                {
                    // A new game starts with the stars off.
                    star.SetStarImageOn(false);
                    continue;
                }
                var effect = scene.prefabFactory.SpawnEntity<GetStarBubbleVisualEffect>(EntityType.Type.VisualEffect_Get_Star);
                effect.transform.SetParent(scene.objectRoot.transform, false);
                effect.m_fromPosition = scene.playSceneUI.uiScore.transform.position;
                effect.m_targetPosition = star.transform.position;
                effect.m_targetStar = star;
                effect.TriggerEffect();
            }
        }
    }
}
