using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// Runs the actions that change the level, and after a change the two updates it asks for:
    /// the loose bubbles hang and fall, and the level scrolls to its bubbles.
    /// </summary>
    public class LevelModifyManager : MonoBehaviour
    {
        /// <summary>
        /// The action's check, then its start and work, then its end: success or failure as it
        /// sets IsSuccess.
        /// </summary>
        public void PerformAction(LevelModifyAction action)
        {
            action.bubbleGame = GamePlayScene.Instance;
            action.levelModifyManager = this;
            if (!action.Condition())
            {
                action.IsSuccess = false;
            }
            else
            {
                action.OnStart();
                action.DoAction();
            }
            action.OnComplete();
            if (action.IsSuccess)
                action.OnSuccess();
            else
                action.OnFail();
        }

        public void RequestUpdateHangBubble(float delay)
        {
            StartCoroutine(UpdateHangBubble(delay));
        }

        public void RequestUpdateLevelScroll(float delay)
        {
            StartCoroutine(UpdateLevelScroll(delay));
        }

        IEnumerator UpdateHangBubble(float delay)
        {
            if (delay > 0f)
                yield return new WaitForSeconds(delay);
            var loose = new List<BubbleLogicEntity>();
            GamePlayScene.Instance.bubbleFinder.GetLooseBubbles(loose);
            foreach (var logic in loose)
                logic.Hang();
        }

        IEnumerator UpdateLevelScroll(float delay)
        {
            if (delay > 0f)
                yield return new WaitForSeconds(delay);
            GamePlayScene.Instance.levelScroll.UpdateScroll();
        }
    }
}
