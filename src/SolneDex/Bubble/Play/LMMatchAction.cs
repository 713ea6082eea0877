using System;
using System.Collections.Generic;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// The shot's colour group: the shot and the bubbles of its colour joined to it through each
    /// other. With m_matchRequiredNum or more they are all killed (HitByMatch3), the combo rises
    /// and the loose bubbles hang; with fewer, nothing is killed and the combo breaks. Either way
    /// the level then scrolls to its bubbles. A rainbow
    /// shot takes the group of each colour next to it (HitByRainbow). Covered bubbles never match.
    /// </summary>
    public class LMMatchAction : LevelModifyAction
    {
        public event Action OnPreMatchEvent;
        public List<BubbleLogicEntity> m_matchList = new List<BubbleLogicEntity>();
        public int m_matchRequiredNum;
        protected BubbleLogicEntity _bubble;

        public bool HasMatch
        {
            get { return m_matchList.Count >= m_matchRequiredNum; }
        }

        public override string ActionName
        {
            get { return "Match"; }
        }

        public static LMMatchAction Create(BubbleLogicEntity bubble, int requiredNum)
        {
            return new LMMatchAction { _bubble = bubble, m_matchRequiredNum = requiredNum };
        }

        public override void DoAction()
        {
            bool rainbow = _bubble.m_bubbleType == BubbleType.Type.RainbowBubble;
            m_matchList.Add(_bubble);
            if (rainbow)
            {
                var neighbors = new List<BubbleLogicEntity>();
                bubbleGame.bubbleFinder.GetNeighborItem(_bubble, neighbors, true, true);
                foreach (var neighbor in neighbors)
                {
                    if (CanMatch(neighbor, neighbor.m_bubbleColor) && !m_matchList.Contains(neighbor))
                        AddGroup(neighbor, neighbor.m_bubbleColor, m_matchList);
                }
            }
            else
            {
                AddGroup(_bubble, _bubble.m_bubbleColor, m_matchList);
            }

            if (OnPreMatchEvent != null)
                OnPreMatchEvent();

            IsSuccess = HasMatch;
            levelModifyManager.RequestUpdateLevelScroll(0.5f);
            if (!HasMatch)
            {
                bubbleGame.comboTracker.ResetCombo();
                return;
            }
            var reason = rainbow ? BubbleHitType.HitByRainbow : BubbleHitType.HitByMatch3;
            foreach (var bubble in m_matchList)
                bubble.m_killable.kill(reason);
            bubbleGame.comboTracker.AddCombo();
            levelModifyManager.RequestUpdateHangBubble(0f);
        }

        internal static bool CanMatch(BubbleLogicEntity bubble, BubbleColor.Color color)
        {
            return color != BubbleColor.Color.None && bubble.m_bubbleColor == color && bubble.Attr == 0
                && bubble.m_isAttachedToGrid && bubble.m_isAlive;
        }

        /// <summary>
        /// Adds to the list the bubbles of the colour joined to the start through each other.
        /// </summary>
        internal void AddGroup(BubbleLogicEntity start, BubbleColor.Color color, List<BubbleLogicEntity> list)
        {
            var open = new Queue<BubbleLogicEntity>();
            open.Enqueue(start);
            if (!list.Contains(start))
                list.Add(start);
            var neighbors = new List<BubbleLogicEntity>();
            while (open.Count > 0)
            {
                neighbors.Clear();
                bubbleGame.bubbleFinder.GetNeighborItem(open.Dequeue(), neighbors, true, true);
                foreach (var neighbor in neighbors)
                {
                    if (!list.Contains(neighbor) && CanMatch(neighbor, color))
                    {
                        list.Add(neighbor);
                        open.Enqueue(neighbor);
                    }
                }
            }
        }
    }
}
