using SolneDex.Bubble.Play;
using UnityEngine;

namespace SolneDex.Bubble
{
    public class GameUtil
    {
        /// <summary>
        /// Points for a bubble that pops, by the reason it was killed.
        /// </summary>
        public const int MatchScore = 10;
        public const int SpecialKillScore = 20;

        /// <summary>
        /// The sprite's size in world units at scale 1.
        /// </summary>
        public static Vector2 GetSpriteOriginalSize(Sprite sprite)
        {
            return sprite.bounds.size;
        }

        /// <summary>
        /// Adds to the play score what the bubble's death reason is worth: a match pops for the
        /// match score, a special bubble's kill for more, in super mode twice as much.
        /// </summary>
        public static void AddScoreFromReason(BubbleRender render)
        {
            GamePlayScene scene = render.m_playScene;
            int score = render.m_logicDef.m_killable.killedReason == BubbleHitType.HitByMatch3 ? MatchScore : SpecialKillScore;
            if (scene.comboTracker.m_isSuperMode)
                score *= 2;
            scene.scoreManager.AddScore(score);
        }
    }
}
