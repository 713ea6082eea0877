/*
 * Builds a melt list from the hit bubble's colour group, lets listeners see it, and kills its
 * bubbles. If any died, it adds a combo for a large enough group and requests the hang and scroll
 * checks.
 */
using System;
using System.Collections.Generic;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// Lava melts the colour group of the bubble it hit, whatever its size (HitByLava), and the
    /// loose bubbles hang. Without a bubble hit, nothing melts.
    /// </summary>
    public class LMLavaAction : LevelModifyAction
    {
        public event Action OnPreMatchEvent;
        public List<BubbleLogicEntity> matchList = new List<BubbleLogicEntity>();
        private BubbleLogicEntity _lava;
        private BubbleLogicEntity _hitBubble;
        private int _requiredNum;

        public override string ActionName
        {
            get { return "Lava"; }
        }

        public static LMLavaAction Create(BubbleLogicEntity lava, BubbleLogicEntity hitBubble, int requiredNum)
        {
            return new LMLavaAction { _lava = lava, _hitBubble = hitBubble, _requiredNum = requiredNum };
        }

        public override void DoAction()
        {
            if (_hitBubble != null && _hitBubble.m_isAttachedToGrid && _hitBubble.m_isAlive)
            {
                var match = new LMMatchAction { bubbleGame = bubbleGame };
                // A throwaway match action bound to the same game collects the group into
                // matchList.
                match.AddGroup(_hitBubble, _hitBubble.m_bubbleColor, matchList);
            }
            // Raised even when nothing was collected, and always before any kill.
            if (OnPreMatchEvent != null)
                OnPreMatchEvent();
            IsSuccess = matchList.Count > 0;
            foreach (var bubble in matchList)
                bubble.m_killable.kill(BubbleHitType.HitByLava);
            if (IsSuccess)
            {
                // A combo needs a group of at least requiredNum; with requiredNum 3, a group of
                // two still melts but adds no combo.
                if (matchList.Count >= _requiredNum)
                    bubbleGame.comboTracker.AddCombo();
                levelModifyManager.RequestUpdateHangBubble(0f);
                // Hanging is rechecked at once, the scroll after 0.5.
                levelModifyManager.RequestUpdateLevelScroll(0.5f);
            }
        }
    }
}
